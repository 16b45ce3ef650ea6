using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawns enemies in timed waves, weighting each type by frequency and capping how often a type
/// appears in the recent spawn history.
/// </summary>
public class WaveController : MonoBehaviour {

	[System.Serializable]
	public class EnemySpawnInfo {
		/// <summary>
		/// Index into enemyPrefabs, not a reference to a scene object.
		/// </summary>
		public int gameObject;
		public float frequency = 1;
		/// <summary>
		/// How many of the last historySize spawns may be this type; the per-wave sum must exceed
		/// historySize or AdvanceWave logs an error and breaks.
		/// </summary>
		public int maxInHistory = 3;
	}

	[System.Serializable]
	public class WaveInfo {
		public int numSpawnedEnemies;			// Number of enemies that will be spawned this wave.
		public float waveDuration;				// Duration of the wave in seconds.
		public float curveExponent;				// The power curve exponent: 0 makes all the enemies start this wave at the same time, 1 generally makes enemies spawn in a homogenous rate across the wave, and something above 1 spreads the enemies out more towards the end of the wave.
		public EnemySpawnInfo[] enemies;		// List of enemies that can spawn this wave.
		public float speedMultiplierMin = 1;	// The minimum speed multiplier for new enemies.
		public float speedMultiplierMax = 1;	// The maximum speed multiplier for new enemies.
	}
	
	public static WaveController instance = null;	// Singleton.

	public int historySize = 5;
	

	public GameObject[] enemyPrefabs;	// List of enemy prefabs.
	public GameObject specialEnemy;		// A very special enemy.


	public EnemySpawnInfo[] enemies;	// Dynamically created from currentWaveInfo.enemies.
	/// <summary>
	/// Kept as a parallel array so RandFuncs.Sample can index it with the same type number used for
	/// enemies.
	/// </summary>
	float[] enemiesFrequency;	// Dynamically populated from enemies.frequency.  Used to pass into RandFuncs.Sample.
	int[] enemiesMaxInHistory;	// Dynamically populated from enemies.maxInHistory.
	public WaveInfo[] waves;	// Used to initialize the currentWaveInfo.
	public WaveInfo currentWaveInfo;
	public event System.Action<WaveInfo> OnWaveStart, OnWaveFinished;


	public BridgeCreator bridge;
	public Transform targetWaypoint;


	
	public int numIntroEnemies;	// Number of enemies to start spawning with.
	
	public float initialDelay; 	// Delay before the start of the game.
	public float interwaveDelay;	// Delay between the end of one wave and the start of the next.
	
	public float speedRampUpTime;	// Amount of time it takes for enemies to reach max speed.
	private float timeElapsed;			// Time elapsed since the last reset.
	private float enemiesFrequencyTotal;	// Dynamically calculated from 'enemiesFrequency' array.

	/// <summary>
	/// Clamped to 30 by AdvanceWave, so after that it stays on waves[30] while realCurrentWave
	/// keeps counting.
	/// </summary>
	public int currentWave = -1;		// Wave number.  Incremented by 'AdvanceWave'.
	/// <summary>
	/// Unclamped wave count, used for logging, missions and the every-third-wave store check.
	/// </summary>
	private int realCurrentWave = -1;
	private int[] enemyHistory;			// Record of enemies that were spawned.

	public AudioClip GoSound, WaveCompleteSound;	// Sounds to play at graceful moments.

	void OnEnable () {
		instance = this;	// Singleton linkage.
	}
	
	void OnDisable () {
		instance = null;	// Singleton linkage.
	}

	// Use this for initialization
	public void Start () {
		// Called once per Start, before any wave runs.
		MissionsControl.Instance.OnCompleteMatch();
		// Sized here, so Reset must not run before Start.
		enemyHistory = new int[historySize];
		StartCoroutine (waveSpawnEnemyLoop ());
	}
	
	// Update is called once per frame
	public void Update () {
		if (PauseControl.instance.gamePaused) {
			return;
		}
		
		// Count the elapsed time.
		timeElapsed += Time.deltaTime;
	}

	// Call this function after changing spawn frequencies.
	public void Reset () {
		enemiesFrequencyTotal = RandFuncs.Sum(enemiesFrequency);	// Recalculate the total frequency of spawning all enemies.
		for (int i = 0;  i < enemyHistory.Length;  i++) {			// Clear the enemy spawn history.
			enemyHistory[i] = -1;
		}
		// If the caps add up to less than the history size, the history can fill with types that
		// are all at their cap and the type search never ends.
		if (RandFuncs.Sum(enemiesMaxInHistory) < historySize) {		// Verify that no enemies will be 'banned' by the current settings.
			Debug.LogError ("Invalid enemy maximiums!");
		}
		timeElapsed = 0;											// Reset the elapsed time.
	}
	
	public void AdvanceWave () {
		currentWave ++;		// Increment wave number.
		// Caps the index so waves beyond 30 replay the settings of wave 30; waves needs at least
		// 31 entries once play gets this far.
		if (currentWave > 30) {
			currentWave = 30;
		}
		realCurrentWave++;
		GameControl.instance.wave++;
		currentWaveInfo = waves [currentWave];	// Find the info about the next wave.
		enemies = currentWaveInfo.enemies;	// Populate the enemies array.
		enemiesFrequency = new float[enemies.Length];
		for (int i = 0;  i < enemiesFrequency.Length;  i++) {
			enemiesFrequency[i] = enemies[i].frequency;
		}
		enemiesMaxInHistory = new int[enemies.Length];
		int enemies_max_in_history_sum = 0;
		for (int i = 0;  i < enemiesMaxInHistory.Length;  i++) {
			enemiesMaxInHistory[i] = enemies[i].maxInHistory;
			enemies_max_in_history_sum += enemiesMaxInHistory[i];
		}
		// Uses <=, so a sum equal to historySize also logs an error and pauses the editor, which
		// is stricter than the check in Reset.
		if (enemies_max_in_history_sum <= historySize) {
			Debug.LogError ("Sum of enemies 'max. in history' is smaller than history size!");
			Debug.Break ();
		}
		Reset ();			// Make sure that this wave uses some defaults and calculations.
		Debug.Log ("Starting wave " + realCurrentWave + "!");
	}

	// Wave spawn enemies - Coroutine to wait (wave speed) seconds and spawn selected enemy at spawn position.
	IEnumerator waveSpawnEnemyLoop () {

		GameControl.instance.ResetLives();
		
		// Start off by waiting the initial delay time before the first wave.
		yield return StartCoroutine (Clk.WaitSeconds (initialDelay));
		// Adds one more second on top of initialDelay before the extra lives are granted.
		yield return new WaitForSeconds(1f);

		// Apply the pending extra lives.
		int pendingExtraLives = StoreInfo.Get().extraLivesBalance;
		while (pendingExtraLives > 0) {
			GameControl.instance.ExtraLife();
			pendingExtraLives--;
		}
		// Clears the balance after applying it, so purchased lives are granted only once.
		StoreInfo.Get().extraLivesBalance = 0;


		// With currentWave clamped at 30, this ends only when waves has 31 entries or fewer, or
		// when blockSpawn breaks the loop.
		while (currentWave < waves.Length-1) {

			GameControl.instance.AllCurrentWaveEnemiesSpawned = false;	// Signal that we're beginning the dangerous part of a round.

			AdvanceWave ();				// Increment wave number.

			// Signal wave's start.
			if (OnWaveStart != null) {
				OnWaveStart (currentWaveInfo);
			}

			// Counts wave starts under this key and adds one each wave.
			PlayerPrefs.SetInt("cannonUsageCounter", PlayerPrefs.GetInt("cannonUsageCounter", 0) + 1);
			
			//Updating objectives
			MissionsControl.Instance.OnWaveStarted(currentWave+1);
			
			float current_wave_time = 0;	// So we can find the amount of time to wait until the next time.
			int numSpawnedEnemies = 0;		// How many enemies we've spawned this wave.
			while (numSpawnedEnemies < currentWaveInfo.numSpawnedEnemies) {

				// Find the time when we should spawn the next enemy.
				float percent_wave = (float)numSpawnedEnemies / (float)Mathf.Max(1, currentWaveInfo.numSpawnedEnemies - 1);	// Amount of the wave that has passed (a lone enemy spawns at once, at the lowest speed).
				// Spawn times follow percent^curveExponent times waveDuration; with 5 enemies, an
				// exponent of 2 and 10 s, the spawns fall at 0, 0.625, 2.5, 5.625 and 10 s.
				float next_spawn_time = Mathf.Pow (percent_wave, currentWaveInfo.curveExponent) * currentWaveInfo.waveDuration;
				float delay = next_spawn_time - current_wave_time;			// Find the time until we should spawn the next enemy.
				yield return StartCoroutine (Clk.WaitSeconds (delay));		// Wait until it's time to spawn the enemy.
				current_wave_time = next_spawn_time;						// Set the time remaining until the wave hits its current progress point, before attempting to spawn another enemy.
			
				// Find out what type of enemy we should spawn.
				int type;
				// Early intro spawns are always type 0, and they still go into the history.
				if ((currentWave <= 0) && (numSpawnedEnemies < numIntroEnemies)) {		// Special case.
					type = 0;
				} else {																	// Default.
					// Marks types already rejected so they are not picked again; this loop only
					// ends if some type is under its cap.
					bool[] tried_types = new bool[enemies.Length];							// Keep track of which types we've already tried.
					for (;;) {																// Keep looking for a type that isn't banned by history.
						do {
							type = RandFuncs.Sample(enemiesFrequency, enemiesFrequencyTotal);	// Find some candidates for enemy type.
						} while (tried_types [type]);
						int count = 0;
						for (int i = 0;  i < enemyHistory.Length;  i++) {			// Profile how many of this type we've spawned before.
							if (enemyHistory [i] == type) {
								count ++;
							}
						}
						if (count < enemiesMaxInHistory [type]) {					// If we haven't exceeded the historical limit for the type, use our randomly selected stragegy.
							break;
						}
						tried_types [type] = true;
					}
				}
				// Shifts the history left by one, dropping the oldest entry so it holds the last
				// historySize picks.
				for (int i = 1;  i < enemyHistory.Length;  i++) {	// Make history reflect that we're picking this type.
					enemyHistory[i - 1] = enemyHistory[i];
				}
				enemyHistory [enemyHistory.Length - 1] = type;

				// While spawning is blocked the timing and history still advance, but nothing is
				// instantiated.
				if (!GameControl.instance.blockSpawn) {
					// Actually spawn it.
					GameObject prefab = enemyPrefabs [enemies [type].gameObject];		// Find the prefab of the enemy we want to spawn.
					GameObject go = Instantiate (prefab, transform.position, transform.rotation) as GameObject;	// Create the new enemy at the spawn point.
					EnemyBase script = go.GetComponent<EnemyBase>();
					script.OriginalPrefabName = prefab.name;
					PlayerPrefs.SetInt("shownEnemyTip_" + prefab.name, 1);	// the wiki unlocks a card once its enemy has been met
					if (GameControl.instance.smallEnemies) {
						go.transform.localScale = Vector3.one * 0.65f;
					}
					script.bridge = bridge;								// Give each enemy a reference to the bridge that it must destroy.
					script.targetWaypoint = targetWaypoint;				// Give the enemy another reference.
					// Speed rises over the wave from speedMultiplierMin at the first spawn to
					// speedMultiplierMax at the last.
					script.difficultyMultiplier = Mathf.Lerp (currentWaveInfo.speedMultiplierMin, currentWaveInfo.speedMultiplierMax, percent_wave);
				}

				numSpawnedEnemies ++;
			}
			GameControl.instance.AllCurrentWaveEnemiesSpawned = true;	// Signal that we're done spawning this wave.
			
			// Leaves the loop for good, with no wave-finished event and no store.
			if (GameControl.instance.blockSpawn) {
				break;
			}
			Debug.Log ("Wave finished!");
			if (OnWaveFinished != null) {
				OnWaveFinished (currentWaveInfo);
			}

			yield return null;

			// Waits for the counted enemies first, then the tag scan below catches any objects
			// still tagged alive_enemy.
			while (GameControl.instance.AliveEnemies > 0) {
				yield return new WaitForSeconds (1);
			}

			bool finish = false;
			while (!finish) {
				GameObject[] aliveEnemies = GameObject.FindGameObjectsWithTag ("alive_enemy");
				if (aliveEnemies.Length == 0) {
					finish = true;
				}  else {
					for (int i=0; i<aliveEnemies.Length; i++) {
						Debug.Log (aliveEnemies[i].name);
					}
				}
				yield return StartCoroutine (Clk.WaitSeconds (1));
			}

			MissionsControl.Instance.OnWaveEnded(realCurrentWave+1);

			// Every third wave, or once lives reach zero, shows the end-of-group screen, pauses,
			// then opens the reward screen or the store.
			if ( ( (realCurrentWave+1) % 3 != 0) && GameControl.instance.lives > 0) {
				GameControl.instance.NextWave.SetActive(true);
				yield return StartCoroutine (Clk.WaitSeconds (3f));
			} else {
				GameControl.instance.gameObject.GetComponent<MusicControl>().OnPauseGame();

				AudioSource.PlayClipAtPoint(WaveCompleteSound, Camera.main.transform.position);
				GameControl.instance.EndWave.SetActive(true);
				yield return StartCoroutine (Clk.WaitSeconds (4f));

				PauseControl.instance.PauseGame();
				int newLevel = PlayerPrefs.GetInt("NeedShowNewLevel", 0);
				if(newLevel > 0){
					GameControl.instance.RewardScreen.gameObject.SetActive(true);
				} else {
					MissionsControl.Instance.SaveProgress();
					GameControl.instance.Store.gameObject.SetActive(true);
				}
				yield return StartCoroutine (Clk.WaitSeconds (3f));
			}
			
		}
		
	}
}
