/*
 * Buys the item shown in the power-up popup. It reads the item id from the popup's image sprite
 * and finds it in the store's power-up catalogue. It then either adds a power-up slot or puts the
 * power-up in the first empty queue slot, charging coins for it. On failure it shows Notificator
 * with a localized message and hides the popup. _OnMouseHover and LateUpdate together scale the
 * button up only on frames when hover is reported.
 */
using UnityEngine;

public class BuyPowerUp : MonoBehaviour {

	public UIPlaySound fullSlot;
	public Transform Notificator;
	
	private bool zoom;
	private Transform PopUp;


	void Start () {
		zoom = false;
		PopUp = transform.parent.parent;
	}

	void _OnMouseHover() {
	    transform.localScale = new Vector3(1.50f, 1.50f, 1.50f);
	    zoom = true;
	}

	void LateUpdate() {
	    // The flag is cleared every frame, so the 1.5 scale lasts only while hover keeps being
	    // reported each frame.
	    if(!zoom) transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	    zoom = false;
	}

	public void BuyPWorSlots()
	{
		string powerId = PopUp.FindChild("Images").FindChild("PowerUpImage").GetComponent<UISprite>().spriteName;

		foreach(ItemInfo item in StoreInfo.Get().powerupInfo.items.Values)
		{
			if(item.id.Equals(powerId))
			{
				// A slot is bought, not queued; its price doubles with each slot owned.
				int price = item.id == "powerup_slot" ? StoreInfo.Get().GetPowerupSlotPrice() : item.price;
				if(StoreInfo.Get().coinBalance >= price)
				{
					bool foundSlot = false;
					if(item.id == "powerup_slot" && StoreInfo.Get().availablePowerupSlots < GameControl.MAX_POWERUP_SLOTS) {
						StoreInfo.Get().availablePowerupSlots++;
						StoreInfo.Get().coinBalance -= price;
						PowerUpsBox.instance.UpdatePowerUpsBox();
						foundSlot = true;
					}

					// The loop condition skips queueing for the slot item; for a power-up it takes
					// the first null entry among the unlocked slots.
					for(int i=0; i < StoreInfo.Get().availablePowerupSlots && item.id != "powerup_slot"; ++i) {
						if(StoreInfo.Get().GetPowerupQueue(i) == null) {
							StoreInfo.Get().SetPowerupQueue(i, item.id);

							if(GameControl.instance !=null) {
								GameObject p = (GameObject)Instantiate(GameControl.instance.GetPowerupById(item.id));
								PowerupBase pb = p.GetComponent<PowerupBase>();
								GameControl.instance.powerupQueue[i] = pb;
							}
							StoreInfo.Get().coinBalance -= item.price;
							PowerUpsBox.instance.UpdatePowerUpsBox();
							foundSlot = true;

							string analyticsMessage = "BuyPowerUp" + powerId;
							GameAnalyticsSDK.GA_Design.NewEvent(analyticsMessage, 1);

							break;
						}
					}

					// False when the slot count is already at the cap or every unlocked slot holds
					// a power-up; no coins are taken then.
					if(foundSlot == false) {
						Notificator.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("INGAME_STORE_NO_MORE_SLOTS");
						Notificator.gameObject.SetActive(true);
						transform.parent.parent.gameObject.SetActive(false);
						fullSlot.Play();
						break;
					}
				}else{
					Notificator.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("NOT_ENOUGH_COINS_TEXT").Replace("{missingCoins}", (price-StoreInfo.Get().coinBalance).ToString());
					Notificator.gameObject.SetActive(true);
					transform.parent.parent.gameObject.SetActive(false);
				}

				if(HudController.instance != null) {
					HudController.instance.UpdatePowerUps();
				} 
				break;
			}
		}
	}			
}
