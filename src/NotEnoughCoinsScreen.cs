/*
 * Fills the not-enough-coins label. init loads the localized template, and setMissingCoins then
 * puts in the shortfall and picks a coin pack by its size. init must run first, since label is
 * only set there.
 */
using UnityEngine;

public class NotEnoughCoinsScreen : MonoBehaviour
{
	private UILabel label;

	public void init()
	{
		label = transform.FindChild("Text").GetComponent<UILabel>();
		label.text = Localization.Get("NOT_ENOUGH_COINS_TEXT");
	}

	public void setMissingCoins(string missingCoins)
	{
		label.text = label.text.Replace("{missingCoins}", missingCoins);
		setText(missingCoins);
	}
	
	private void setText(string missingCoins)
	{
		int intMissingCoins = System.Convert.ToInt32(missingCoins);
		// For example, 1200 missing skips the first branch and offers the 5000 pack; 5000 or more
		// offers the 15000 pack.
		if(intMissingCoins<1000){
				label.text = label.text.Replace("{coins}","1000");
				label.text = label.text.Replace("{price}","$0.99");
			}else if(intMissingCoins<5000){
				label.text = label.text.Replace("{coins}","5000");
				label.text = label.text.Replace("{price}","$1.99");
			}else{
				label.text = label.text.Replace("{coins}","15000");
				label.text = label.text.Replace("{price}","$2.99");
			}
	}
}
