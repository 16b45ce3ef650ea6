/*
 * Runs one match. Awake rebuilds the powerup queue from StoreInfo. Start pauses through
 * PauseControl, resets stats and lives, and starts the ammo recharge coroutine. Update turns input
 * into Shoot and ShootPowerup calls. A collected powerup joins the fixed-size queue, runs as the
 * single timed powerup, or applies at once, and queue changes are written back to StoreInfo with
 * PersistPowerups. Losing the last life through DeductLife starts the EndGame coroutine, and other
 * scripts reach this object through the static instance, which is set only while it is enabled.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameControl : MonoBehaviour
{
	public int maximumLives = 99;
	public int initialLives = 3;
	public int maxCannonAmmo = 3;
	public float ammoRechargeDelay = 1.0f;
	public float maxFireRate = 0.1f;
	public Transform crateImage;
	public Transform pause;

	public bool instantDead = false;

	// Stats
	public int Shots { get; set; }
	public int Hits { get; set; }
	public int Headshots { get; set; }
	public int Kills { get; set; }
	public int Coins { get; set; }
	public int statsCoinsSpent = 0;

	private int _lives;
	public int lives {
		get { return _lives; }
	}
	
	public int wave = 0;
	public float score = 0;
	public static int MAX_POWERUP_SLOTS = 5;
	// Size: MAX_POWERUP_SLOTS
	[System.NonSerialized]
	public PowerupBase[] powerupQueue;
	private PowerupBase currentTimedPowerup;
	
	private int cannonAmmo;
	private float lastShotFiredTime = 0;
	
	public int tutorial = 0;
	
	public CannonScript cannon;
	public Transform gameOverScreen, gameOverLabel;
	public WaveController waveController;
	public Transform Store;
	public Transform RewardScreen;
	
	/// <summary>
	/// Subscriptions go straight to waveController, so it must be assigned before anyone subscribes
	/// to either event.
	/// </summary>
	public event Action<WaveController.WaveInfo> OnWaveStart
	{
		add { waveController.OnWaveStart += value; }
		remove { waveController.OnWaveStart -= value; }
	}
	
	public event Action<WaveController.WaveInfo> OnWaveFinished
	{
		add { waveController.OnWaveFinished += value; }
		remove { waveController.OnWaveFinished -= value; }
	}

	public static GameControl instance;
	public enum EnemyTypes { Normal, Fat, Tall, Tough, Treasure, Scuba, Spy, ToughParachute, ToughBalloons, Sleepy, ChestJumper, GirlPirate, Octopus }
	
	private void OnEnable()
	{
		GameControl.instance = this;
	}
	
	private void OnDisable()
	{
		GameControl.instance = null;
	}

	public void Awake()
	{
		instantDead = false;
		// Needs cannon to have a child named FlashBomb with a MeshRenderer; its material is the
		// one FixedUpdate fades.
		flashBomb = cannon.transform.FindChild("FlashBomb").GetComponent<MeshRenderer>().material;
		blockShoot = false;
		endGame = false;

		powerupQueue = new PowerupBase[MAX_POWERUP_SLOTS];
		for(int i = 0; i < powerupQueue.Length; i++)
		{
			// A null id leaves the slot empty; otherwise the prefab found by GetPowerupById is
			// instantiated for that slot.
			string powerupID = StoreInfo.Get().GetPowerupQueue(i);
			if( powerupID == null)
				powerupQueue[i] = null;
			else
				powerupQueue[i] = ((GameObject) Instantiate(GetPowerupById(powerupID))).GetComponent<PowerupBase>();
		}
	}

	public void Start()
	{
		// The match begins paused, so something else has to unpause it.
		PauseControl.instance.PauseGame();

		tutorial = 0;
		
		Shots = 0;
		Hits = 0;
		Headshots = 0;
		Kills = 0;
		Coins = 0;
		statsCoinsSpent = 0;
		
		MissionsControl.Instance.OnGameStarted();
		
		cannonAmmo = maxCannonAmmo;
		ResetLives();
		
		StartCoroutine(ammoRecharger());


	}

	public void ResetLives()
	{
		_lives = initialLives;
	}
	
	public void DeductLife()
	{
		// At zero lives further calls do nothing, so EndGame is started once, when the count goes
		// from 1 to 0.
		if(lives > 0)
		{
			_lives--;
			MissionsControl.Instance.OnLostLife();
			HudController.instance.DeductLife();
			
			if(lives == 0)
			{
				endGame = true;
				StartCoroutine(EndGame());
			}
		}
	}

	public void ExtraLife()
	{
		if(lives < maximumLives)
		{
			_lives++;
			HudController.instance.AddLife();
		}
	}

	// for powerups, just to make powerup scripts more readable
	public void EnemyCrossed()
	{
		DeductLife();
	}

	private IEnumerator ammoRecharger()
	{
		while(true)
		{
			if(cannonAmmo < maxCannonAmmo)
			{
				// The delay shrinks with waveController.currentWave: wave 10 waits 0.8 s, and wave
				// 50 or later waits 0 s.
				yield return new WaitForSeconds(Mathf.Max(1.0f-waveController.currentWave/50.0f, 0));
				cannonAmmo++;

				// paintball gets more ammo!
				if(cannonAmmo < maxCannonAmmo && StoreInfo.Get().equippedCannon == "paintball")
				{
					// The paintball cannon adds a second round while still below the cap: with a
					// cap of 3, 1 becomes 3, and 2 also becomes 3.
					cannonAmmo++;
				}
			}
			else
			{
				// At full ammo it only re-checks after Clk.WaitFrame, so recharging begins on a
				// later pass after a shot.
				yield return StartCoroutine(Clk.WaitFrame());
			}
		}
	}

	public void Shoot()
	{
		// Fires only with ammo left and strictly more than maxFireRate seconds since the last
		// shot; after a shot at 5.0 s with 0.1, the next can fire only once Time.time passes 5.1
		// s.
		if (cannonAmmo > 0 && lastShotFiredTime + maxFireRate < Time.time)
		{
			cannon.Fire();
			// Firing clears blockCombo whenever a combo is running.
			if(HudController.instance.combo > 0)HudController.instance.blockCombo = false;
			cannonAmmo--;
			lastShotFiredTime = Time.time;
		}
	}//end Shoot()

	/*
	 * Powerups
	 */
	public void ShootPowerup()
	{
		if(powerupQueue[0] != null)
		{
			if(powerupQueue[0].id == "extra_life"){
				GetComponent<AudioSource>().PlayOneShot(extraLifeSound);
			}
			//punch
			
			if(powerupQueue[0].id == "punch"){
				GetComponent<AudioSource>().PlayOneShot(punchSound);
			}
			
			//piranha
			if(powerupQueue[0].id == "piranha"){
				GetComponent<AudioSource>().PlayOneShot(piranhaSound);
			}
			
			// Notifications go out before firing; NotifyPowerupUsage may write an unlocked powerup
			// into powerupQueue.
			MissionsControl.Instance.OnPowerupUsed(powerupQueue[0].id);
			PowerUpControl.instance.NotifyPowerupUsage(powerupQueue[0]);
			Vector3 launchPos = cannon.GetLaunchPos();
			Quaternion rot = cannon.transform.rotation;
			// doShoot returns a template; the copy the cannon launches takes over the template's
			// ChickenScript Squad, if it has one.
			GameObject newInstance = powerupQueue[0].doShoot(launchPos, rot);
			if (newInstance != null) {
				GameObject bulletInstance = Instantiate (newInstance) as GameObject;
				if (newInstance.GetComponent<ChickenScript> () != null) {
					bulletInstance.GetComponent<ChickenScript> ().Squad = newInstance.GetComponent<ChickenScript> ().Squad;
				}
				cannon.LaunchObject (bulletInstance);
			}
		}
		HudController.instance.UpdatePowerUps();
	}//end ShootPowerup

	[System.NonSerialized]
	public bool OneHitFrenzy = false;
	public GameObject OneHitFrenzyTrail;
	public GameObject OneHitPowerupPickup;
	public Transform OneHitPickupSpawn;
	public GameObject OneHitOverlay;

	public GameObject[] powerupList;
	public GameObject[] cratePowerupList;

	public GameObject[] cheatPowerups;

	public GameObject dailyTokenPowerup;

	[System.NonSerialized]
	public bool smallEnemies;
	[System.NonSerialized]
	public int AliveEnemies = 0;
	/*
	 * Powerups
	 */
	
	//Invoked by EnemyScript
	[System.NonSerialized]
	public bool doubleCoinsPowerup;
	public int moneyPowerups; // from coins, shared between easy powerups
	public int moneyPowerupsBoat; // same deal, but different pool for boat levels
	
	/*
	 * hud
	 */
	public GameObject[] highPerformanceObjects;
	public AudioClip extraLifeSound;
	public AudioClip punchSound;
	public AudioClip piranhaSound;
	public AudioClip lastResortSound;
	
	
	public GameObject NextWave, EndWave;
	
	public GameObject gravityEffects;
	
	public Camera OVRCamera;

	[System.NonSerialized]
	public bool AllCurrentWaveEnemiesSpawned = false;
	public bool blockShoot = false;
	public bool endGame = false;
	private Material flashBomb;
	
	public bool blockSpawn = false;
	
	public AudioClip slotsFullSound;
	
	private bool blockPause = false;
	public bool fade = false;
	private bool fadeIn = true;
	private float alpha = 0f;

	public GameObject GetRandomPowerup(bool boat = false)
	{
		if(boat) {
			// Each call counts one coin on its own counter, boat or not. The call that pushes the
			// counter past PowerupSpawnerScript.CoinsBetweenPowerups resets it and returns
			// powerupList entry 1, 2 or 3, because Range excludes 4; any other call returns entry
			// 0.
			if(++moneyPowerupsBoat > PowerupSpawnerScript.CoinsBetweenPowerups)
			{
				moneyPowerupsBoat = 0;
				return powerupList[UnityEngine.Random.Range(1,4)];
			}
		} else {
			if(++moneyPowerups > PowerupSpawnerScript.CoinsBetweenPowerups) {
				moneyPowerups = 0;
				return powerupList[UnityEngine.Random.Range(1,4)];//Ignore fireworks
			//DODGE P-POWERUP = 1
			//DODGE T-POWERUP = 2
			//DODGE A-POWERUP = 3
			//ARGH POWERUP = 4
			}
		}
		return powerupList[0]; // small ducks - extra coins
	}

	public GameObject GetRandomCratePowerup()
	{
		// The weights sum to 1.0 and line up with cratePowerupList; a sampled index past its end
		// falls back to entry 1.
		float[] weights = new float[]{
			0.2f, // ducks
			0.1f, // extra life
			0.15f, // bomb
			0.1f, // ultrashot
			0.20f, // P-powerup
			0.20f, // T-powerup
			0.025f, // A-Powerup
			0.025f, // argh
		};
		int sample = RandFuncs.Sample(weights);
		if(cratePowerupList.Length <= sample)
			return cratePowerupList [1]; // extra life
		return cratePowerupList[sample];
	}

	public GameObject GetPowerupById(string id)
	{
		// Searches powerupList, then cratePowerupList, and returns the first prefab whose
		// PowerupBase id matches, or null.
		foreach(GameObject p in powerupList)
		{
			PowerupBase pb = p.GetComponent<PowerupBase>();
			if(pb.id == id)
				return p;
		}
		foreach(GameObject p in cratePowerupList)
		{
			PowerupBase pb = p.GetComponent<PowerupBase>();
			if(pb.id == id)
				return p;
		}
		return null;
	}

	public void PowerupRanOut()
	{
		// Destroys the head and shifts the rest forward, e.g. [A,B,C,null,null] becomes
		// [B,C,null,null,null]; the head must not be empty.
		Destroy(powerupQueue[0].gameObject);
		for(int i = 1; i < powerupQueue.Length; i++)
			powerupQueue[i-1] = powerupQueue[i];
		powerupQueue[powerupQueue.Length-1] = null;

		PersistPowerups();
	}

	public int UsedPowerupSlots()
	{
		// Counts up to the last occupied slot, so gaps count too: [A,null,C,null,null] gives 3.
		for(int i = powerupQueue.Length-1; i >= 0; i--)
			if(powerupQueue[i] != null)
				return i+1;
		return 0;
	}

	public bool PowerupCollected(GameObject powerupInfo, GameObject pickupObject) // returns true if destroyed
	{
		PowerupBase powerup = powerupInfo.GetComponent<PowerupBase>();

		
		/*
		 * Queuable powerup
		 */
		//check if all queue slots are full
		bool queueFull = true;
		// The queue counts as full only when each of the first availablePowerupSlots slots is
		// taken; with 3 slots, [A,B,null,...] is not full but [A,B,C,null,null] is.
		if(powerup.usesLeft > 0)
		{
			int slotsChecked = 1;
			foreach (PowerupBase p in powerupQueue)
			{
				if (p == null)
				{
					queueFull = false;
					break;
				}
				if(slotsChecked >= StoreInfo.Get().availablePowerupSlots)
				{
					break;
				}
				slotsChecked += 1;
			}
		}
		
		if(powerup.usesLeft > 0)
		{
			
			// Picks the first empty slot, going no further than slot availablePowerupSlots-1.
			int i = 0;
			for(; i < powerupQueue.Length-1; i++)
				if(powerupQueue[i] == null || i >= StoreInfo.Get().availablePowerupSlots -1)
					break;
			
			if(!queueFull)
			{
				GameObject powerupObject = Instantiate(powerupInfo) as GameObject;
				powerupQueue[i] = powerupObject.GetComponent<PowerupBase>();
				powerupQueue[i].onAcquire();
			}
		}
		else if(powerup.duration > 0)
		{
			// Only one timed powerup runs at a time; the current one times out before its
			// replacement starts.
			if(currentTimedPowerup != null)
			{
				powerupTimedOut(); // finish the current one
			}
			GameObject newPowerup = Instantiate(powerupInfo) as GameObject;
			PowerupBase timedPowerup = newPowerup.GetComponent<PowerupBase>();
			timedPowerup.onAcquire();
			StartCoroutine(timedPowerupCoroutine(timedPowerup));
		}
		else
			powerup.onAcquire();
		
		PersistPowerups();
		
		// Returns false only when a queued powerup met a full queue; every other path returns
		// true.
		return !queueFull || powerup.usesLeft <= 0; // if not appended and just updated just don't destroy it
	}

	private void powerupTimedOut()
	{
		currentTimedPowerup.onTimeout();
		Destroy(currentTimedPowerup.gameObject);
		currentTimedPowerup = null;
	}

	private IEnumerator timedPowerupCoroutine(PowerupBase powerup)
	{
		AudioSource.PlayClipAtPoint(slotsFullSound, Vector3.zero);
		
		currentTimedPowerup = powerup;
		powerup.timeLeft = powerup.duration;
		// The loop also ends when a newer timed powerup replaces this one. Only a still-current
		// powerup is timed out here, so onTimeout runs once for each.
		while(currentTimedPowerup == powerup && powerup.timeLeft > 0)
		{
			yield return StartCoroutine(Clk.WaitFrame());
			powerup.timeLeft -= Time.deltaTime;
			CrateImage.instance.timeLeft = powerup.timeLeft;
		}
		
		if(currentTimedPowerup == powerup) // still active
			powerupTimedOut();
	}

	public void PersistPowerups()
	{
		for(int i = 0; i < powerupQueue.Length; i++)
		{
			// Writes each slot's id, or null for an empty slot, in the same layout that Awake
			// reads back.
			StoreInfo.Get().SetPowerupQueue(i, (powerupQueue[i] == null) ? null : powerupQueue[i].id);
		}
	}
	
	public IEnumerator EndGame ()
	{
		MissionsControl.Instance.SaveProgress();
		
		blockPause = true;
		gameOverScreen.parent.FindChild ("HUD").gameObject.SetActive (false);
		
		blockSpawn = true;
		gameOverLabel.gameObject.SetActive(true);
		
		MusicControl.instance.OnPauseGame();
		// Waits 4 s with the game-over label shown, then pauses. It shows the reward screen when
		// the PlayerPrefs key NeedShowNewLevel is above 0, else the game-over screen.
		yield return new WaitForSeconds (4.0f);
		PauseControl.instance.PauseGame();

		int levelUpsToShow = PlayerPrefs.GetInt("NeedShowNewLevel", 0);
		if(levelUpsToShow > 0){
			RewardScreen.gameObject.SetActive(true);
		}else{
			gameOverScreen.gameObject.SetActive(true);
		}
	}
	
	private void Update ()
	{
		// While the store is open or blockPause is set, no input is read; the pause buttons still
		// work while paused, but firing does not.
		if(Store.gameObject.activeSelf)
		{
			return;
		}

	 	if(blockPause)
			return;

		if (Input.GetKeyDown(KeyCode.JoystickButton10) || Input.GetKeyDown (KeyCode.JoystickButton11)) {
			pause.GetComponent<PauseScreen>().pauseGame();
		}

		if(PauseControl.instance.gamePaused)
			return;

		if(Input.GetMouseButtonUp(0) && !blockShoot)
		{
			Shoot();
		}

		// Joystick button 0 and Space fire even when blockShoot is set; only the mouse release
		// checks it.
		if(Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Space))
		{
			Shoot();
		}

		if(Input.GetKeyDown(KeyCode.JoystickButton1))
		{
			ShootPowerup();
		}
	}//end Update()


	private void FixedUpdate()
	{
		// While fade is set, alpha climbs by 0.1 each fixed step up to 2, then falls to -1, about
		// 50 steps in all, after which the flag and values reset for the next flash.
		if(fade){			
			Color c = flashBomb.color;
			c.a = alpha;
			flashBomb.color = c;
			if(alpha < 2 && fadeIn)alpha += 0.1f;
			else {
				alpha -= 0.1f;
				fadeIn = false;
			}
			if(alpha <= -1)
			{
				fade = false;
				fadeIn = true;
				alpha = 0f;
			}
		}
	}
}
