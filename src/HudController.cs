/*
 * Runs the in-game HUD and exposes itself through the static instance once Start has run. Points
 * are scaled by a multiplier taken from the player level, with combo and powerup bonuses added.
 * The total goes to the score label and to GameControl, and each gain is reported to
 * MissionsControl. Coin pickups add to both the run's coins and the store balance. It also keeps
 * the life icons in line with GameControl's lives and draws the powerup queue into slot sprites.
 */
using UnityEngine;
using System;

public class HudController : MonoBehaviour {
	
	float score;
	float multiplier;
	/// <summary>
	/// Sized to the maximum slot count; UpdatePowerUps only redraws the first availablePowerupSlots
	/// entries, which must not exceed this size.
	/// </summary>
	UISprite[] powerups = new UISprite[GameControl.MAX_POWERUP_SLOTS];
	public int combo;
	public bool blockCombo;
	public UIAtlas healthBarAtlas;
	public Transform headshotMsgTf; //para instanciar a mensagem de headshot
	public int powerupScoreBonus = 300;
	public UIPlaySound coin;
	GameObject powerUps;
	public Vector3 Slots03;
	public Vector3 Slots04;
	public Vector3 Slots05;
	
	/// <summary>
	/// Set in Start, so it stays null until this HUD's Start has run.
	/// </summary>
	public static HudController instance = null;

	public void Start () {
		instance = this;
		score = 0;
		// Example: level 4 gives 1 + 2 = 3; from level 18 on the value is capped at 10.
		multiplier = Mathf.Clamp ( 1f + 0.5f*MissionsControl.Instance.Level, 0, 10);
		powerUps = transform.FindChild("PowerUps").gameObject;
		// Requires child slots named "1" up to MAX_POWERUP_SLOTS.
		for(int i=0; i<GameControl.MAX_POWERUP_SLOTS; i++){
			powerups[i] = powerUps.transform.FindChild(""+(i+1)).transform.FindChild("PowerUp").GetComponent<UISprite>();
		}
		
		// Above three lives the outer icons are hidden and the count is shown as a number instead.
		if(GameControl.instance.lives > 3){
			transform.FindChild("Life").FindChild("1").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("Label").GetComponent<UILabel>().text = GameControl.instance.lives.ToString();
		}
		UpdatePowerUps();
	}
	
	/// <summary>
	/// A powerup adds a flat powerupScoreBonus times multiplier to addScore unscaled. Other points
	/// are multiplied, then get combo*2, with the combo capped at 7 and the cap written back.
	/// Example: multiplier 2, 50 points and combo 9 give 100 + 14 = 114.
	/// </summary>
	public void UpdateScore(float addScore, bool powerup){
		if(powerup){
			addScore += powerupScoreBonus*multiplier;
		}else{
			addScore *= multiplier;
			if(combo > 0){
				if(combo > 7){
					combo = 7;
				}
				addScore += combo*2;
			}
		}
		
		score += addScore;
		// Only the gain goes to missions, converted to an int; the running total goes to
		// GameControl.
		MissionsControl.Instance.OnScoringPoints(Convert.ToInt32(addScore));
		GameControl.instance.score = score;
		transform.FindChild("Score").GetComponentInChildren<UILabel>().text = string.Format("{0:000000}", score);
	}
	
	/// <summary>
	/// Each coin pickup also scores 10 base points through UpdateScore.
	/// </summary>
	public void UpdateMoney(int money){
		GameControl.instance.Coins += money;
		UpdateScore(10, false);
		StoreInfo.Get().coinBalance += money;
		MissionsControl.Instance.OnCoinsAcquired(money);
	}
	
	/// <summary>
	/// Fixed 30-coin pickup. It scores as a powerup, so its 5 points get powerupScoreBonus times
	/// multiplier added.
	/// </summary>
	public void UpdateMoney(){
		GameControl.instance.Coins+=30;
		UpdateScore(5, true);
		StoreInfo.Get().coinBalance +=30;
		MissionsControl.Instance.OnCoinsAcquired(30);
	}
	
	/// <summary>
	/// Reads lives after the caller has changed them. At 0, 1 or 2 lives the matching icon is
	/// hidden. At 3 the icon row is restored and the number cleared. Above 3 only the number
	/// changes.
	/// </summary>
	public void DeductLife(){
		if(GameControl.instance.lives == 0){
			transform.FindChild("Life").FindChild("1").gameObject.SetActive(false);
		}
		if(GameControl.instance.lives == 1){
			transform.FindChild("Life").FindChild("2").gameObject.SetActive(false);
		}
		if(GameControl.instance.lives == 2){
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(false);
		}
		if(GameControl.instance.lives == 3){
			transform.FindChild("Life").FindChild("1").gameObject.SetActive(true);
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(true);
			transform.FindChild("Life").FindChild("Label").GetComponent<UILabel>().text = "";
		}
		if(GameControl.instance.lives > 3){
			transform.FindChild("Life").FindChild("1").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("Label").GetComponent<UILabel>().text = GameControl.instance.lives.ToString();
		}
	}
	
	/// <summary>
	/// Follows the same count convention as DeductLife; at 4 or more lives the icons collapse into
	/// the numeric label.
	/// </summary>
	public void AddLife(){
		if(GameControl.instance.lives == 2){
			transform.FindChild("Life").FindChild("2").gameObject.SetActive(true);
		}
		if(GameControl.instance.lives == 3){
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(true);
		}
		if(GameControl.instance.lives > 3){
			transform.FindChild("Life").FindChild("1").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("3").gameObject.SetActive(false);
			transform.FindChild("Life").FindChild("Label").GetComponent<UILabel>().text = GameControl.instance.lives.ToString();
		}
	}
	
	/// <summary>
	/// While blockCombo is set, the combo is not reset.
	/// </summary>
	public void zeraCombo(){
		if(!blockCombo){
			this.combo = 0;
		}
	}
	
	/// <summary>
	/// Empty queue entries clear the slot's sprite name. The slot row moves to Slots03, Slots04 or
	/// Slots05 by slot count. At 5 slots the 4th and 5th slot objects are both shown, because the
	/// &gt;= 4 check also applies.
	/// </summary>
	public void UpdatePowerUps(){
		for(int i=0; i<StoreInfo.Get().availablePowerupSlots; i++){
			if(GameControl.instance.powerupQueue[i] != null){
				powerups[i].spriteName = GameControl.instance.powerupQueue[i].id;
			}else{
				powerups[i].spriteName = "";
			}
		}
		
		if(StoreInfo.Get().availablePowerupSlots == 3){
			powerUps.transform.localPosition = Slots03;
		}
		if(StoreInfo.Get().availablePowerupSlots >= 4){
			powerUps.transform.localPosition = Slots04;
			powerups[3].parent.gameObject.SetActive(true);
		}
		if(StoreInfo.Get().availablePowerupSlots == 5){
			powerUps.transform.localPosition = Slots05;
			powerups[4].parent.gameObject.SetActive(true);
		}
	}
}
