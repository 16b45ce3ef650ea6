/*
 * Fills the game-over panel when it starts. It marks the game as ended, shows the score, the wave
 * and the coins earned, and sends per-level analytics events. It then updates the three stored
 * high scores for the current level. Coins shown are the coins collected in the run plus the
 * square root of the score, rounded down. High scores live in PlayerPrefs under keys built from
 * rank and level index.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;

public class GameOverScreen : MonoBehaviour {

	UILabel score;
	UILabel wave;
	UILabel coinsAcquired;
	public UILabel FirstScore;
	public UILabel SecondScore;
	public UILabel ThirdScore;
	
	void Start () {
		GameControl.instance.endGame = true;
		score = transform.FindChild("Labels").transform.FindChild("Score").GetComponent<UILabel>();
		wave = transform.FindChild("Labels").transform.FindChild("Wave").GetComponent<UILabel>();
		coinsAcquired = transform.FindChild("Labels").transform.FindChild("CoinsAcquired").GetComponent<UILabel>();
		score.text = "" + GameControl.instance.score;
		wave.text = Localization.Get("GAME_OVER_WAVE_NUMBER");
		wave.text = wave.text.Replace("{wave}", ""+GameControl.instance.wave);
		int finalScore = Convert.ToInt32(score.text);
		// Example: 12 run coins and a score of 150 give 12 + floor(12.25) = 24.
		coinsAcquired.text = "" + (GameControl.instance.Coins + Mathf.FloorToInt(Mathf.Sqrt(finalScore)));
		//*Enviando evento de 'moedas ganhas' no nivel em que o player está, aqui!*//
		string levelname = Application.loadedLevelName;
		// Event names are prefixed with the loaded scene's name, so each level's stats are
		// recorded separately.
		GA_Design.NewEvent(levelname + "_CoinsGained", Convert.ToSingle(coinsAcquired.text));
		GA_Design.NewEvent(levelname + "_WavesDone", 	Convert.ToSingle(GameControl.instance.wave));
		GA_Design.NewEvent(levelname + "_UserLevel", 	MissionsControl.Instance.Level);
		GA_Design.NewEvent(levelname + "_Kills", 		GameControl.instance.Kills);
		GA_Design.NewEvent(levelname + "_Shoots", 		GameControl.instance.Shots);
		GA_Design.NewEvent(levelname + "_Score", 		Convert.ToInt32(GameControl.instance.score));
		highScores();
	}
	
	/// <summary>
	/// Only stores the PlayAgain flag in PlayerPrefs; it loads nothing itself.
	/// </summary>
	public void playAgain(){
		PlayerPrefs.SetInt("PlayAgain", 1);
	}

	/// <summary>
	/// Inserts the score into a three-place table and shifts lower entries down; a score equal to a
	/// stored one doesn't outrank it. Example: stored 500, 300, 100 and a score of 400 become 500,
	/// 400, 300, and 100 is dropped.
	/// </summary>
	public void highScores(){
		int level = Application.loadedLevel;
		int score = Convert.ToInt32(GameControl.instance.score);
		if(score > PlayerPrefs.GetInt("HighScore_01_"+level, 0)){
			int firstScore = PlayerPrefs.GetInt("HighScore_01_"+level, 0);
			int secondScore = PlayerPrefs.GetInt("HighScore_02_"+level, 0);
			PlayerPrefs.SetInt("HighScore_01_"+level, score);
			PlayerPrefs.SetInt("HighScore_02_"+level, firstScore);
			PlayerPrefs.SetInt("HighScore_03_"+level, secondScore);
		}else if(score > PlayerPrefs.GetInt("HighScore_02_"+level, 0)){
			int secondScore = PlayerPrefs.GetInt("HighScore_02_"+level, 0);
			PlayerPrefs.SetInt("HighScore_02_"+level, score);
			PlayerPrefs.SetInt("HighScore_03_"+level, secondScore);
		}else if(score > PlayerPrefs.GetInt("HighScore_03_"+level, 0)){
			PlayerPrefs.SetInt("HighScore_03_"+level, score);
		}
		// Shown zero-padded to six digits, so 4200 appears as 004200.
		FirstScore.text = string.Format("{0:000000}",PlayerPrefs.GetInt("HighScore_01_"+level, 0));
		SecondScore.text = string.Format("{0:000000}",PlayerPrefs.GetInt("HighScore_02_"+level, 0));
		ThirdScore.text = string.Format("{0:000000}",PlayerPrefs.GetInt("HighScore_03_"+level, 0));
	}
}
