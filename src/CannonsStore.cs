/*
 * Paints the cannon store grid from the store's cannon catalogue. Each cell is found by the cannon
 * id with its first letter uppercased, under FirstLine for the first ten in the catalogue's
 * enumeration order and under SecondLine after that. The equipped cannon gets the selected
 * background, and locked cannons keep their locker and a dimmed image. UpdateCannons runs on
 * enable and on start, and other screens call it through the static instance.
 */
using UnityEngine;

public class CannonsStore : MonoBehaviour{
	public static CannonsStore instance;
	private Transform AllCannons;

	void OnEnable () {
		instance = this;
		AllCannons = transform.FindChild("AllCannons");
		UpdateCannons();
	}

	void OnDestroy() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
		AllCannons = transform.FindChild("AllCannons");
		UpdateCannons();
	}

	static string UppercaseFirst(string s)
	{
	    if (string.IsNullOrEmpty(s))
	    {
	        return string.Empty;
	    }
	    // For example "cannon_x" becomes "Cannon_x"; the rest of the string keeps its case.
	    return char.ToUpper(s[0]) + s.Substring(1);
	}

	public void UpdateCannons()
	{
		int positionCannon = 0;
		foreach(ItemInfo item in StoreInfo.Get().cannonInfo.items.Values){
			
			string verifyLine = "FirstLine";
			if(positionCannon >= 10)
			{
				verifyLine = "SecondLine";
			}

			if(StoreInfo.Get().equippedCannon.Equals(item.id))
			{
				AllCannons.FindChild(verifyLine).FindChild(UppercaseFirst(item.id)).GetComponent<UISprite>().spriteName = "cannon_selected";
			}else{
				AllCannons.FindChild(verifyLine).FindChild(UppercaseFirst(item.id)).GetComponent<UISprite>().spriteName = "cannon_bg";
			}
			if(item.status==BuyStatus.LOCKED){
				AllCannons.FindChild(verifyLine).FindChild(UppercaseFirst(item.id)).FindChild("CannonImage").GetComponent<UISprite>().alpha = 0.75f;
			}else{
				AllCannons.FindChild(verifyLine).FindChild(UppercaseFirst(item.id)).FindChild("Locker").gameObject.SetActive(false);
				AllCannons.FindChild(verifyLine).FindChild(UppercaseFirst(item.id)).FindChild("CannonImage").GetComponent<UISprite>().alpha = 1;
			}

			positionCannon++;
		}
	}
}
