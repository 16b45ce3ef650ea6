/*
 * Refreshes the in-game stats panel every frame from GameControl's counters: wave, kills, coins,
 * headshots, shots and hit accuracy. Start finds each label once under Labels/<Stat>/Number.
 */
using UnityEngine;

public class GameStats : MonoBehaviour {

	UILabel wave;
	UILabel enemy;
	UILabel gold;
	UILabel headshot;
	UILabel shots;
	UILabel accuracy;
	
	void Start () {
		Transform labels = transform.FindChild("Labels");
		wave = labels.FindChild("Wave").FindChild("Number").GetComponent<UILabel>();
		enemy = labels.FindChild("Enemy").FindChild("Number").GetComponent<UILabel>();
		gold = labels.FindChild("Gold").FindChild("Number").GetComponent<UILabel>();
		headshot = labels.FindChild("Headshot").FindChild("Number").GetComponent<UILabel>();
		shots = labels.FindChild("Shots").FindChild("Number").GetComponent<UILabel>();
		accuracy = labels.FindChild("Accuracy").FindChild("Number").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// LateUpdate runs after every Update in the frame, so it reads counters already changed this
	/// frame.
	/// </summary>
	void LateUpdate () {
		wave.text = ""+GameControl.instance.wave;
		enemy.text = ""+GameControl.instance.Kills;
		gold.text = ""+GameControl.instance.Coins;
		headshot.text = ""+GameControl.instance.Headshots;
		shots.text = ""+GameControl.instance.Shots;
		
		// With no shots the accuracy label keeps its previous text and no division by zero
		// happens. Example: 7 hits from 20 shots show 35%.
		if(GameControl.instance.Shots != 0){
			float acc = ((float)GameControl.instance.Hits/GameControl.instance.Shots)*100;
			accuracy.text = "" + acc.ToString("0") + "%";
		}
	}
}
