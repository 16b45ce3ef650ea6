/*
 * Mirrors the game's power-up queue in the box cells named by position from "1". A queued power-up
 * shows its id as the sprite, and an empty unlocked slot shows a blank sprite. The fourth and
 * fifth cells are turned on once the slot count exceeds three and four. Other scripts call
 * UpdatePowerUpsBox through the static instance after changing slots or the queue.
 */
using UnityEngine;

public class PowerUpsBox : MonoBehaviour {

	public static PowerUpsBox instance;
	private UISprite[] powerups = new UISprite[5];

	void Start() {
		instance = this;
		for(int i = 0; i < GameControl.MAX_POWERUP_SLOTS; ++i) {
			powerups[i] = transform.FindChild((i+1).ToString()).FindChild("PowerUp").GetComponent<UISprite>();
		}

		UpdatePowerUpsBox();
	}

	void OnEnable() {
		instance = this;
		for(int i = 0; i < GameControl.MAX_POWERUP_SLOTS; ++i) {
            powerups[i] = transform.FindChild((i+1).ToString()).FindChild("PowerUp").GetComponent<UISprite>();
		}

		UpdatePowerUpsBox();
	}
 
	public void UpdatePowerUpsBox() {
		int maxPowerupSlots = StoreInfo.Get().availablePowerupSlots;
		for(int i = 0; i < GameControl.MAX_POWERUP_SLOTS; ++i) {
			if(GameControl.instance.powerupQueue[i] != null) {
				powerups[i].spriteName = GameControl.instance.powerupQueue[i].id;
			} else if(maxPowerupSlots > i){
				// Locked slots with nothing queued keep whatever sprite they already had.
				powerups[i].spriteName = "";
			}

			if(maxPowerupSlots > 3 && i == 3) {
				powerups[i].transform.parent.gameObject.SetActive(true);
			}

			if(maxPowerupSlots > 4 && i == 4) {
				powerups[i].transform.parent.gameObject.SetActive(true);
			}
		}
	}
}
