/*
 * Holds the fixed catalogue of achievements, which maps each enum value to a localization id and a
 * sprite name, and keeps achievement progress in PlayerPrefs. Authenticate starts a callback
 * chain: a successful sign-in loads the platform's achievements, and each completed one is
 * recorded under keys built from the last dot-separated part of its id. IsAchievementCompleted and
 * GetFormattedStringdate read those keys by enum name. OnGameStarted clears a per-game set of used
 * powerups. Callers drain a queue of message pairs through HasAchievementMessage and
 * GetNextAchievementMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

public class AchievementControl : MonoBehaviour
{

	/// <summary>
	/// Pairs a localization id with a sprite name, and Name and Description build their keys from
	/// that id. For example, HAT_TRICK gives ACHIEVEMENT_HAT_TRICK_TITLE, so LanguageId must match
	/// the localization table.
	/// </summary>
	public class AchievementData
	{
		public string LanguageId;
		public string SpriteName;

		public AchievementData(string languageId, string spriteName)
		{
			this.LanguageId = languageId;
			this.SpriteName = spriteName;
		}

	    	public string Name
		{
			get
			{
			    return Localization.Get("ACHIEVEMENT_" + this.LanguageId + "_TITLE");
			}
		}

		public string Description
		{
			get
			{
			    return Localization.Get("ACHIEVEMENT_" + this.LanguageId + "_DESCRIPTION");
			}
		}


	}





	/// <summary>
	/// Enum names are also PlayerPrefs key suffixes, such as achievementCompleted_HatTrick, so
	/// renaming a value stops its stored progress from being read.
	/// </summary>
	public enum Achievement
	{
		WhatTheHeckWasThat,
		AmateurCannoneer,
		JuniorCannoneer,
		TrainedCannoneer,
		DoubleOrNothing,
		HeadKnocker,
		ItsRainingCrates,
		HoneyIShrunkTherunners,
		LeftysRevenge,
		TheBBGunFiesta,
		HatTrick,
		UseWhatYouGet,
		HomeRun,
		DuckHunting,
		CannonCollector,
		IBelieveYouCantFly,
		WithALittleHelpOfMyTanks,
		IWasBored,
		FightFireWithFire,
		AtomSplitParty,
		DesperateMeasures,
		YouBetterSwim,
		OctopusHasNoFriends,
		JustLikePinball
	}

	/// <summary>
	/// Each Awake overwrites this, so it holds the most recently awakened component; it is null
	/// until then.
	/// </summary>
	public static AchievementControl instance = null;
	
	public AchievementTray achievementTray;

	/// <summary>
	/// Filled once by the static constructor with one entry for every enum value, so a lookup by
	/// Achievement always finds an entry.
	/// </summary>
	public static Dictionary<Achievement, AchievementData> Achievements;
	
	private Queue<KeyValuePair<string,string>> achievementMessagesToDisplay = new Queue<KeyValuePair<string,string>>();

	/// <summary>
	/// Distinct powerup ids used in the current game; because this is a HashSet, a powerup used
	/// twice is counted once.
	/// </summary>
	private HashSet<string> _powerupsUsed = new HashSet<string>();

	static AchievementControl()
	{
		Achievements = new Dictionary<Achievement,AchievementData>(){
			{Achievement.WhatTheHeckWasThat, new AchievementData("WHAT_THE_HECK_WAS_THAT","what_the_heck")},
			{Achievement.AmateurCannoneer, new AchievementData("AMATEUR_CANNONEER","amateur")},
			{Achievement.JuniorCannoneer, new AchievementData("JUNIOR_CANNONEER","junior")},
			{Achievement.TrainedCannoneer, new AchievementData("TRAINED_CANNONEER","trained")},
			{Achievement.DoubleOrNothing, new AchievementData("DOUBLE_OR_NOTHING","double_or_nothing")},
			{Achievement.HeadKnocker, new AchievementData("HEAD_KNOCKER","head_knocker")},
			{Achievement.ItsRainingCrates, new AchievementData("ITS_RAINING_CRATES","raining_crates")},
			{Achievement.HoneyIShrunkTherunners, new AchievementData("HONEY_I_SHRUNK_THE_RUNNERS","honey_i_shrunk")},
			{Achievement.LeftysRevenge, new AchievementData("LEFTYS_REVENGE","leftys_revenge")},
			{Achievement.TheBBGunFiesta, new AchievementData("THE_BB_GUN_FIESTA","bbgun_fiesta")},
			{Achievement.HatTrick, new AchievementData("HAT_TRICK","hat_trick")},
			{Achievement.UseWhatYouGet, new AchievementData("USE_WHAT_YOU_GET","use_what_u_get")},
			{Achievement.HomeRun, new AchievementData("HOME_RUN","home_run")},
			{Achievement.DuckHunting, new AchievementData("DUCK_HUNTING","duck_hunting")},
			{Achievement.CannonCollector, new AchievementData("CANNON_COLLECTOR","cannon_collector")},
			{Achievement.IBelieveYouCantFly, new AchievementData("I_BELIEVE_YOU_CANT_FLY","i_believe_you_cant_fly")},
			{Achievement.WithALittleHelpOfMyTanks, new AchievementData("WITH_A_LITTLE_HELP_OF_MY_TANKS","tank")},
			{Achievement.IWasBored, new AchievementData("I_WAS_BORED","i_was_bored")},
			{Achievement.FightFireWithFire, new AchievementData("FIGHT_FIRE_WITH_FIRE","fight_fire")},
			{Achievement.AtomSplitParty, new AchievementData("ATOM_SPLIT_PARTY","atom_split_party")},
			{Achievement.DesperateMeasures, new AchievementData("DESPERATE_MEASURES","desperate")},
			{Achievement.YouBetterSwim, new AchievementData("YOU_BETTER_SWIM","swim")},
			{Achievement.OctopusHasNoFriends, new AchievementData("OCTOPUS_HAS_NO_FRIENDS","octopus")},
			{Achievement.JustLikePinball, new AchievementData("JUST_LIKE_PINBALL","pinball")}
		};

	}

	private void Awake()
	{
		
		instance = this;
		
		// Writes zero only on first run, so an existing count is never reset.
		if (!PlayerPrefs.HasKey("gamesCompleted"))
		{
			PlayerPrefs.SetInt("gamesCompleted", 0);
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}	
	
	private void OnPauseGame()
	{
	}
	
	private void OnUnpauseGame()
	{
	}
	
	/// <summary>
	/// Runs the chain Authenticate, then ProcessAuthentication, then ProcessLoadedAchievements,
	/// with each step called back when the platform answers.
	/// </summary>
	public static void Authenticate()
	{

		Debug.Log("ACHIEVEMENTS: trying to authenticate with social platform");
		
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	public static void ProcessAuthentication(bool success)
	{
		if (success)
		{
			Debug.Log("ACHIEVEMENTS: Authenticated, loading achievements from social platform");
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements(ProcessLoadedAchievements);
		}
		else
		{
			Debug.Log("ACHIEVEMENTS: Failed to authenticate with social platform");
		}
	}
	
	public static void ProcessLoadedAchievements(UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
		if (achievements.Length == 0)
		{
			Debug.Log("ACHIEVEMENTS: No achievements received from social platform");
		}
		else
		{
			Debug.Log("ACHIEVEMENTS: Received "+achievements.Length+" achievements from social platform");
			
			foreach (UnityEngine.SocialPlatforms.IAchievement achievement in achievements)
			{
				if ( achievement.completed){
					// Keeps only the text after the last dot: an id a.b.HatTrick gives HatTrick,
					// and an id with no dot is used whole. IsAchievementCompleted only sees this
					// flag when the result equals an enum name.
					string[] splitName = achievement.id.Split('.');
					string achievementName = splitName[splitName.Length-1];
					PlayerPrefs.SetInt("achievementCompleted_"+achievementName, 1);
					PlayerPrefs.SetInt("achievementReported_"+achievementName, 1);
				}
			}

			PlayerPrefs.Save();
		}
	}

	public static bool IsAchievementCompleted(Achievement achievement)
	{
		// An achievement counts as completed only when the stored value is exactly 1; a missing
		// key or any other value means not completed.
		return (PlayerPrefs.HasKey("achievementCompleted_" + achievement) &&
		        PlayerPrefs.GetInt("achievementCompleted_" + achievement) == 1);
	}

	public static System.Globalization.CultureInfo CurrentCultureInfo {
	    get {
		// A Portuguese system language maps to pt-BR and every other language to en-US; each read
		// creates a new CultureInfo.
		switch (Application.systemLanguage) {
	            case SystemLanguage.Portuguese:
		            return new System.Globalization.CultureInfo("pt-BR");
		        default:
		            return new System.Globalization.CultureInfo("en-US");  
		}
	    }
	}

    public static string GetFormattedStringdate(Achievement achievement) 
    {
        // The date is stored as a tick count in a string, and the default "0" means no date, which
        // returns an empty string. A stored value that is not a number makes Convert.ToInt64
        // throw.
        var ticks = Convert.ToInt64(PlayerPrefs.GetString("achievementTick_" + achievement, "0"));
        if (ticks == 0)
            return string.Empty;

        var date = new DateTime(ticks);
        // "d" is the short date pattern, so the order follows the culture: month first for en-US,
        // day first for pt-BR.
        return date.ToString("d", CurrentCultureInfo);
    }
	
	public bool HasAchievementMessage()
	{
		return this.achievementMessagesToDisplay.Count > 0;
	}
	
	/// <summary>
	/// Dequeue throws InvalidOperationException on an empty queue, so call HasAchievementMessage
	/// first.
	/// </summary>
	public KeyValuePair<string, string> GetNextAchievementMessage()
	{
		return this.achievementMessagesToDisplay.Dequeue();
	}

	public void OnGameStarted()
	{
		this._powerupsUsed.Clear();
	}
	
	public void OnCannonFired()
	{
	}	

	public void OnCannonballHitEnemy()
	{
	}


	public void OnWaveStarted()
	{
	}
	
	public void OnEnemyHit(string limbName)
	{
	}
	
	public void OnCannonballMissed()
	{
	}
	
	public void OnSmallEnemiesStarted()
	{
	}
	
	public void OnWhackyControlsStarted()
	{
	}
	
	public void OnSmallBallsStarted()
	{
	}

	public void OnPowerupUsed(string powerupId)
	{
		// Slot purchases and extra lives are left out of the per-game set.
		if (powerupId == "powerup_slot" || powerupId == "extra_life")
		{
			return;
		}
		
		this._powerupsUsed.Add(powerupId);
	}


}
