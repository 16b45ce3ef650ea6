/*
 * Runs one upgrade button for the cannon shown in the store popup; a substring of the object's
 * name picks strength, speed or critical. Hovering reads which cannon is shown from the Images
 * sprite, prices the next level and previews it as an extra star. Clicking either spends coins,
 * stores the new level in PlayerPrefs, refreshes the stars and hides the button at the cap, or
 * shows a not-enough-coins notice. Per-cannon levels live in PlayerPrefs keys made from the stat
 * and the sprite name, while base and cap values come from the Cannons component on the
 * global_variables object.
 */
using UnityEngine;
using System.Linq;

public class UpgradeCannon : MonoBehaviour {

	public Transform stars;
	/// <summary>
	/// Base price for each row of cannons; the row is the cannon id divided by five.
	/// </summary>
	public int firstLineUpgrade=100;
	public int secondLineUpgrade=200;
	public int thirdLineUpgrade=300;
	public int forthLineUpgrade=500;

	bool zoom;

	Cannons c;
	int idCannon;
	Transform images;
	/// <summary>
	/// Stays empty until the first hover, and LateUpdate uses that to skip its reset.
	/// </summary>
	string cannon=string.Empty;

	public Transform Notificator;
	/// <summary>
	/// Computed on hover and spent on click, so a click uses the price of the cannon hovered last.
	/// </summary>
	int priceUpgrade;

	void OnEnable () {
		init();
	}
	
	void Start () {
		init ();
	}
	
	void init () {
		c=GameObject.FindGameObjectWithTag("global_variables").GetComponent<Cannons>();
		images = transform.parent.parent.FindChild("Images");
		zoom = false;
	}

	void OnClick(){	//called in Mouse->OnClick (NGUI)
		if(StoreInfo.Get().coinBalance >= priceUpgrade){

			StoreInfo.Get ().coinBalance -= priceUpgrade;
			//save progress
			if (this.transform.name.Contains("Strenght"))
			{

				PlayerPrefs.SetInt ("cannonUpgradeLevel_strenght_" + cannon, getUpgradeLevelStrenght () + 1);

				// After the write, the getter returns the new level, so an equipped cannon's live
				// stat becomes base plus new level; for example, base 2 plus level 1 gives 3.
				if(StoreInfo.Get().equippedCannon.Equals(cannon)) {
					GameControl.instance.cannon.strenghtBall=getUpgradeLevelStrenght ()+c.cannons[idCannon].upgrades[0].strenght;
				}
			} else if (this.transform.name.Contains("Speed")){
				PlayerPrefs.SetInt ("cannonUpgradeLevel_speed_" + cannon, getUpgradeLevelSpeed () + 1);

				if(StoreInfo.Get().equippedCannon.Equals(cannon)) {
					GameControl.instance.cannon.speedBall=getUpgradeLevelSpeed ()+c.cannons[idCannon].upgrades[0].speed;
				}
			} else if (this.transform.name.Contains("Critical")){
				PlayerPrefs.SetInt ("cannonUpgradeLevel_critical_" + cannon, getUpgradeLevelCritical () + 1);

				if(StoreInfo.Get().equippedCannon.Equals(cannon)) {
					GameControl.instance.cannon.criticalHit=getUpgradeLevelCritical ()+c.cannons[idCannon].upgrades[0].critical;
				}
			}
			
			UpdateStars();
			UpdateUpgrade();
		}else{
			// Shows how many coins are missing, so a price of 500 with a balance of 320 puts 180
			// into the text, and then closes the popup three levels up.
			Notificator.FindChild("Label").GetComponent<UILabel>().text = Localization.Get("NOT_ENOUGH_COINS_TEXT").Replace("{missingCoins}", (priceUpgrade-StoreInfo.Get().coinBalance).ToString());
			Notificator.gameObject.SetActive(true); //notificator
			transform.parent.parent.parent.gameObject.SetActive(false); //popup off
		}
		
		// Saves the equipped cannon's levels (base plus bought, as SelectCannons does) for CannonScript,
		// which applies them, the launch force too, at once.
		PlayerPrefs.SetInt("speedBall", GameControl.instance.cannon.speedBall);
		PlayerPrefs.SetInt("strenghtBall", GameControl.instance.cannon.strenghtBall);
		PlayerPrefs.SetInt("criticalHit", GameControl.instance.cannon.criticalHit);
		GameControl.instance.cannon.ReinitCannon();

		// These events and the save above run after both branches, so a failed purchase still
		// resends the current values.
		GameAnalyticsSDK.GA_Design.NewEvent(cannon+"Strenght", GameControl.instance.cannon.strenghtBall);	//analytics
		GameAnalyticsSDK.GA_Design.NewEvent(cannon+"Speed", GameControl.instance.cannon.speedBall);	//analytics
		GameAnalyticsSDK.GA_Design.NewEvent(cannon+"Critical", GameControl.instance.cannon.criticalHit);	//analytics
		
	}
	
	void _OnMouseHover(){
		
		// The shown cannon is identified by its sprite name, which also keys its PlayerPrefs
		// levels and is turned into a numeric id for the Cannons table.
		cannon = images.FindChild("CannonImage").GetComponent<UISprite> ().spriteName;	//progress
		idCannon = System.Convert.ToInt32 (StoreInfo.Get ().getCannonId (cannon));
		
		GetComponent<UISprite> ().spriteName = "upgrade_2";	//swap graphic for hover state (fix pro)
		GetComponent<UISprite> ().SetDimensions (502, 208);	//do this since there is some offset in button graphics
		GetComponent<BoxCollider> ().size = new Vector3(502, 208, 100);	//relativo a sprite->fix
		transform.localPosition=new Vector3(950,transform.localPosition.y);
		
		// Integer division puts ids 0-4 in row 0, ids 5-9 in row 1, and so on; a row of 4 or more
		// leaves the previous price in place.
		int linha = System.Convert.ToInt32 (idCannon / 5);

		//update price
		if (linha == 0) {
			// Price is base times one plus half the total bought levels, so row 1 (200) with 3
			// levels bought gives 200 + 200*1.5 = 500; Convert.ToInt32 rounds any fractional
			// result.
			priceUpgrade = System.Convert.ToInt32(firstLineUpgrade+firstLineUpgrade*getUpgradeLevelPrice());
		}else if (linha == 1) {
			priceUpgrade = System.Convert.ToInt32(secondLineUpgrade+secondLineUpgrade*getUpgradeLevelPrice());
		}else if (linha == 2) {
			priceUpgrade = System.Convert.ToInt32(thirdLineUpgrade+thirdLineUpgrade*getUpgradeLevelPrice());
		}else if (linha == 3) {
			priceUpgrade = System.Convert.ToInt32(forthLineUpgrade+forthLineUpgrade*getUpgradeLevelPrice());
		}

		GetComponentInChildren<UILabel> ().text = priceUpgrade.ToString ();
		
		PreviewUpgrade ();
		zoom = true;
	}
	
	/// <summary>
	/// Hover must set zoom earlier in the same frame. On the first frame without it, the button
	/// returns to its normal sprite, size, position and empty label, and the stars lose the
	/// preview.
	/// </summary>
	void LateUpdate(){
		if(!zoom && cannon!=string.Empty){
			GetComponent<UISprite> ().spriteName = "upgrade_1";	//swap graphic for hover state (fix pro)
			GetComponent<UISprite> ().SetDimensions (319, 210);
			GetComponent<BoxCollider> ().size = new Vector3(319, 210, 100);	//relativo a sprite->fix
			transform.localPosition=new Vector3(859,transform.localPosition.y);
			GetComponentInChildren<UILabel> ().text = string.Empty;
			
			UpdateStars ();
		}
		zoom=false;
	}
	
	void UpdateStars(){	//update star number to compared with cannons possible to check if is full, when full display SPECIAL
		
		int numberOfStarts=0;
		
		if (this.transform.name.Contains ("Strenght")) {
			numberOfStarts=getUpgradeLevelStrenght ()+c.cannons[idCannon].upgrades[0].strenght;	//get number of stars
		} else if (this.transform.name.Contains ("Speed")) {
			numberOfStarts=getUpgradeLevelSpeed ()+c.cannons[idCannon].upgrades[0].speed;	//get number of stars
		} else if (this.transform.name.Contains ("Critical")) {
			numberOfStarts=getUpgradeLevelCritical ()+c.cannons[idCannon].upgrades[0].critical;	//get number of stars
		}
		
		// Stars 1 to 5 are lit for base plus bought levels; a total of 3 lights stars 1-3 and dims
		// stars 4-5.
		for(int i=0;i<5;i++){
			if(i<numberOfStarts){
				stars.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName="star_upgrade";
			}else{
				stars.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName="star_off_upgrade";
			}
		}
	}

	void PreviewUpgrade(){ //manipulate Stars to show Preview in hover mode
		int numberOfStarts=0;
		int numberForReference=0;
		
		if (this.transform.name.Contains ("Strenght")) {
			numberOfStarts=getUpgradeLevelStrenght ();	//get number of stars
			numberForReference=c.cannons[idCannon].upgrades[0].strenght;	//get reference
		} else if (this.transform.name.Contains ("Speed")) {
			numberOfStarts=getUpgradeLevelSpeed ();	//get number of stars
			numberForReference=c.cannons[idCannon].upgrades[0].speed;	//get reference
		} else if (this.transform.name.Contains ("Critical")) {
			numberOfStarts=getUpgradeLevelCritical ();	//get number of stars
			numberForReference=c.cannons[idCannon].upgrades[0].critical;//get reference
		}
		
		// The loop runs once and marks only the star right after the current total, so a total of
		// 2 marks star 3.
		int total=numberForReference+numberOfStarts;
		for(int i=total;i<total+1;i++){
			stars.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName="star_upgrade2";
		}
	}

	int getUpgradeLevelStrenght () {
		return PlayerPrefs.GetInt ("cannonUpgradeLevel_strenght_" + cannon, 0);
	}

	int getUpgradeLevelSpeed () {
		return PlayerPrefs.GetInt ("cannonUpgradeLevel_speed_" + cannon, 0);
	}

	int getUpgradeLevelCritical () {
		return PlayerPrefs.GetInt ("cannonUpgradeLevel_critical_" + cannon, 0);
	}

	float getUpgradeLevelPrice () {
		float level = getUpgradeLevelStrenght () + getUpgradeLevelSpeed () + getUpgradeLevelCritical ();
		// The division is done in float, so each bought level adds 0.5 to the price multiplier.
		level = level / 2;
		return level;
	}

	/*
	 * Control for deactive button (max+special)
	 */
	void UpdateUpgrade(){
		
		int level=0; //play status
		int reference=0;	//max
		int specialReference=0;	//Special
		if (this.transform.name.Contains("Strenght")) {
			level = getUpgradeLevelStrenght ();	
			reference=c.cannons[idCannon].upgrades[0].strenght;
			specialReference=c.cannons[idCannon].upgrades[1].strenght;
		} else if (this.transform.name.Contains("Speed")) {
			level = getUpgradeLevelSpeed ();	
			reference=c.cannons[idCannon].upgrades[0].speed;
			specialReference=c.cannons[idCannon].upgrades[1].speed;
			
		} else if (this.transform.name.Contains("Critical")) {
			level = getUpgradeLevelCritical ();	
			reference=c.cannons[idCannon].upgrades[0].critical;
			specialReference=c.cannons[idCannon].upgrades[1].critical;
		}
		
		// upgrades[0] is used as the base and upgrades[1] as the cap, and the button hides once
		// base plus bought equals the cap.
		if(reference+level==specialReference){
			gameObject.SetActive(false);
		}
	}
	
}
