/*
 * Each buy method fills the shared confirmation screen with a fixed price and a localized item
 * name, calling init before setting them. It then hides this menu and shows the confirmation
 * screen.
 */
using UnityEngine;

public class GetMoreCoinsScreen : MonoBehaviour {

	public BuyingConfirmationScreen bcs;
	
	public void buy1kCoins(){
		bcs.init();
		bcs.setPrice("$0.99");
		bcs.setItem( Localization.Get("GET_MORE_COINS_1"));
		desactiveGO();
	}
	
	public void buy5kCoins(){
		bcs.init();
		bcs.setPrice("$1.99");
		bcs.setItem( Localization.Get("GET_MORE_COINS_2"));
		desactiveGO();
	}
	
	public void buy15kCoins(){
		bcs.init();
		bcs.setPrice("$2.99");
		bcs.setItem( Localization.Get("GET_MORE_COINS_3"));
		desactiveGO();
	}
	
	public void buy5lr(){
		bcs.init();
		bcs.setPrice("$0.99");
		bcs.setItem( Localization.Get("GET_MORE_COINS_4"));
		desactiveGO();
	}
	public void buy15lr(){
		bcs.init();
		bcs.setPrice("$1.99");
		bcs.setItem( Localization.Get("GET_MORE_COINS_5"));
		desactiveGO();
	}
	
	
	/// <summary>
	/// Hides the object two levels up rather than this one, so this hierarchy must keep that depth.
	/// </summary>
	private void desactiveGO(){
		transform.parent.parent.gameObject.SetActive(false);
		bcs.gameObject.SetActive(true);
	}	
}
