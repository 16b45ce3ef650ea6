/*
 * Fills and opens the power-up popup for a clicked item, whose lowercased name is the power-up id;
 * a click inside PowerUpBox always means the slot item. The image sprite set here is what
 * BuyPowerUp reads back as the id to buy. The Buy label shows the price that purchase charges,
 * with the slot price taken from the store.
 */
using UnityEngine;

public class PopUpPowerUps : MonoBehaviour {

	Transform popup;
	Transform labels;
	Transform images;

    void Start()
    {
    	popup = transform.FindChild("PopUp");
    	labels = popup.FindChild("Labels");
    	images = popup.FindChild("Images");
    }
  
    public void OpenPopUp(Transform powerup)
    {
    	popup.gameObject.SetActive(true);
		string nameOfObject = powerup.name.ToLower();
		
    	if(powerup.parent.name.Equals("PowerUpBox")) {
    		nameOfObject = "powerup_slot";
    	}

    	images.FindChild("PowerUpImage").GetComponent<UISprite>().spriteName = nameOfObject;
		labels.FindChild("Name").GetComponent<UILabel>().text = Localization.Get("ITEM_NAME_POWERUP_" + nameOfObject.ToUpper());
		labels.FindChild("Description").GetComponent<UILabel>().text = Localization.Get("ITEM_DESCRIPTION_POWERUP_" + nameOfObject.ToUpper());
				
		string powerId = nameOfObject;
		
		foreach(ItemInfo item in StoreInfo.Get().powerupInfo.items.Values)
		{
			if(item.id.Equals(powerId))
			{
				popup.FindChild("Buttons").FindChild("Buy").GetComponentInChildren<UILabel>().text = (item.id == "powerup_slot" ? StoreInfo.Get().GetPowerupSlotPrice() : item.price).ToString();
				break;
			}
		}
		
    }

    
}
