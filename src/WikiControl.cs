/*
 * Holds static enemy tables for the wiki: three named groups of enemy names, and a map from each
 * name to a pair of small ratings. Both tables are built once when the class is first used.
 * Callers read them through getList by group index, and through getSpeed or getToughness by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class WikiControl : MonoBehaviour {

	public AudioClip BackButtonSound;

	/// <summary>
	/// Group order is fixed, with index 0 default, 1 pirates and 2 medieval, and getList relies on
	/// it.
	/// </summary>
	private static readonly List<KeyValuePair<string, List<string>>> _runners = createRunnerList();

	/// <summary>
	/// Key is the speed rating and Value the toughness rating, each from 0 to 3 in the table below.
	/// </summary>
	private static readonly Dictionary<string, KeyValuePair<int,int>> _runnerStats = createRunnerStats ();

	private static List<KeyValuePair<string, List<string>>> createRunnerList() {
		List<KeyValuePair<string, List<string>>> runners = new List<KeyValuePair<string, List<string>>>();
			
		// The order inside each list is the order in which WikiDisplay stacks the rows.
		runners.Add(new KeyValuePair<string, List<string>>(
			"default",
			new List<string>{"NormalEnemy","FatEnemy","TallEnemy","ToughGuy", //run scene
				"TreasureGuy", "ScubaGuy", "SpyGuy", "ToughParachuteGuy",
				"ToughBalloonsGuy", "SleepyGuy", "JetpackEnemy"}
		));
		
		runners.Add(new KeyValuePair<string, List<string>>(
			"pirates",
			new List<string>{"NormalPirate","FatPirate","TallPirate","ToughPirate", //run scene
				"TreasurePirate", "ScubaPirate", "SpyPirate", "ToughParachutePirate",
				"ToughBalloonsPirate", "SleepyPirate", "ChestJumperEnemy","GirlPirate","OctopusPirate"}
		));
		
		runners.Add(new KeyValuePair<string, List<string>>(
			"medieval",
			new List<string>{"NormalMedieval","FatMedieval","TallMedieval","ToughMedieval", //run scene
				"TreasureMedieval", "ScubaMedieval", "SpyMedieval", "ToughParachuteMedieval",
				"ToughBalloonMedieval", "SleepyMedieval", "PixieMedieval","EvilMageMedieval","WhelpMedieval"}
		));
		
		return runners;
	}

	/// <summary>
	/// Returns the stored list itself, so a change made by one caller shows up for every later
	/// caller; an index outside 0-2 throws ArgumentOutOfRangeException.
	/// </summary>
	public static List<string> getList(int i) {
		return _runners[i].Value;
	}

	/// <summary>
	/// Every name in the three group lists has an entry here, 37 in all; Dictionary.Add throws on a
	/// repeated name, which would make the class's static initialisation fail.
	/// </summary>
	private static Dictionary<string, KeyValuePair<int,int>> createRunnerStats() {
		
		Dictionary<string, KeyValuePair<int,int>> runnerStats = new Dictionary<string, KeyValuePair<int,int>>();
		
		//NormalEnemy
		runnerStats.Add("NormalEnemy", new KeyValuePair<int, int>(2,1));
		runnerStats.Add("FatEnemy", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("TallEnemy", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughGuy", new KeyValuePair<int, int>(1,3));
		runnerStats.Add("TreasureGuy", new KeyValuePair<int, int>(2,0));
		runnerStats.Add("ScubaGuy", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("SpyGuy", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughParachuteGuy", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("ToughBalloonsGuy", new KeyValuePair<int, int>(3,2));
		runnerStats.Add("SleepyGuy", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("JetpackEnemy", new KeyValuePair<int, int>(2,1));
		
		//Pirates
		runnerStats.Add("NormalPirate", new KeyValuePair<int, int>(2,1)); //copy enemy stats
		runnerStats.Add("FatPirate", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("TallPirate", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughPirate", new KeyValuePair<int, int>(1,3));
		runnerStats.Add("TreasurePirate", new KeyValuePair<int, int>(2,0));
		runnerStats.Add("ScubaPirate", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("SpyPirate", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughParachutePirate", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("ToughBalloonsPirate", new KeyValuePair<int, int>(3,2));
		runnerStats.Add("SleepyPirate", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("ChestJumperEnemy", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("GirlPirate", new KeyValuePair<int, int>(1,1));

		//Medieval
		runnerStats.Add("NormalMedieval", new KeyValuePair<int, int>(2,1));
		runnerStats.Add("FatMedieval", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("TallMedieval", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughMedieval", new KeyValuePair<int, int>(1,3));
		runnerStats.Add("TreasureMedieval", new KeyValuePair<int, int>(2,0));
		runnerStats.Add("ScubaMedieval", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("SpyMedieval", new KeyValuePair<int, int>(3,1));
		runnerStats.Add("ToughParachuteMedieval", new KeyValuePair<int, int>(1,2));
		runnerStats.Add("ToughBalloonMedieval", new KeyValuePair<int, int>(3,2));
		runnerStats.Add("SleepyMedieval", new KeyValuePair<int, int>(1,1));
		runnerStats.Add("PixieMedieval", new KeyValuePair<int, int>(2,1));
		// A rating of 0 shows no stars, so these two display only toughness stars.
		runnerStats.Add("EvilMageMedieval", new KeyValuePair<int, int>(0,3));
		runnerStats.Add("WhelpMedieval", new KeyValuePair<int, int>(0,3));

		//pirates out cannon shot
		runnerStats.Add("OctopusPirate", new KeyValuePair<int, int>(0,3));
		
		
		return runnerStats;
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for a name that is not in the table.
	/// </summary>
	public static int getSpeed(string runner) {	//gets speed of specified runner
		return _runnerStats[runner].Key;
	}
	
	public static int getToughness(string runner) {	//gets toughness of specified runner
		return _runnerStats[runner].Value;
	}
	
}
