/*
 * Per-shot behaviour for a reused cannonball: it owns a particle trail, plays collision sounds,
 * and deactivates itself on impact, when it falls low, or after a timeout, optionally leaving
 * smoke. SetUpgraded chooses the trail and shows or hides the upgrade-only children. OnEnable
 * resets the timers and the kill tracking each time the shot is enabled again. Other objects send
 * messages reporting hits, pickups and kills, and a second kill by one shot raises a mission
 * event. DoGrowthEffect removes homing, first growing the shot when it is an upgraded potato shot.
 */
using System.Collections;
using UnityEngine;

public class CannonballScript : MonoBehaviour {
	public AudioClip collisionSound;
	public GameObject trailPrefab;
	public GameObject smokeParticle;
	public bool DeactivateOnCollision;

	[System.NonSerialized]
	public bool missed;
	
	[System.NonSerialized]
	private EnemyBase firstEnemyKilled = null;
	[System.NonSerialized]
	private EnemyBase secondEnemyKilled = null;

	[System.NonSerialized]
	public bool flaming;
	private GameObject trail;
	public bool LookForward;
	public bool RandomOrientation;
	
	public bool Upgraded {
		get;
		private set;
	}
	
	public string UpgradedCannonId {
		get;
		private set;
	}
	
	/// <summary>
	/// Becomes true only after four seconds in flight; until then neither falling nor the timeout
	/// can deactivate the shot.
	/// </summary>
	private bool canDesactivate;
	
	private float timeStart;
	private float unpausedTimeStart;
	
	public void DoGrowthEffect() {
		StartCoroutine(GrowthRoutine());
	}
	
	private IEnumerator GrowthRoutine() {
		// Specifically made for the Potato Cannonball, do not change!
		if(Upgraded && UpgradedCannonId == "potato") {
			Debug.Log("why?");
			Vector3 growthEndSize = this.transform.localScale;
			// Example: a scale of 1 starts at 0.6 and grows to 3 over 0.35 s, timed on
			// PauseControl's UnpausedTime.
			Vector3 growthStartSize = growthEndSize * 0.6f;
			
			growthEndSize *= 3.0f;
			
			transform.localScale = growthStartSize;
			yield return new WaitForSeconds(0.15f);	
			
			float growthStartTime = PauseControl.instance.UnpausedTime;
			
			while(true) {
				float deltaTime = PauseControl.instance.UnpausedTime - growthStartTime;
				
				// Snapping to the end size once 0.35 s has passed makes the loop always finish at
				// exactly 3x.
				if(deltaTime >= 0.35f) {
					transform.localScale = growthEndSize;
					break;
				}
				
				float pointInTime = deltaTime / 0.35f;
				
				transform.localScale = Vector3.Lerp(growthStartSize, growthEndSize, pointInTime);
				
				yield return new WaitForEndOfFrame();
			}
		}
		
		// Homing is removed whether or not the growth ran.
		Destroy(GetComponent<HomingCannonball>());
	}
	
	private IEnumerator activateParticles() {
		// Emission, which was turned off when the trail was set up, is switched on one frame
		// later.
		yield return 0;
		if(trail && trail.GetComponent<ParticleSystem>() != null) {
			trail.GetComponent<ParticleSystem>().enableEmission = true;
		}
	}
	
	/// <summary>
	/// Only the first two kills are tracked: the second fires the mission event once, and later
	/// kills are ignored until OnEnable clears both.
	/// </summary>
	public void MsgEnemyKilled(EnemyBase enemy) {
		if(this.firstEnemyKilled == null) {
			this.firstEnemyKilled = enemy;
		} else if(this.secondEnemyKilled == null) {
			this.secondEnemyKilled = enemy;
			MissionsControl.Instance.OnDoubleOrNothingHit();
		}
	}
	
	public void MsgHitEnemy(EnemyBase enemy) {
		// A hit on an enemy stops the trail emitting and removes homing, so the shot stops
		// steering.
		missed = false;
		
		if(trail && trail.GetComponent<ParticleSystem>() != null) {
			trail.GetComponent<ParticleSystem>().enableEmission = false;
		}

		Destroy(GetComponent<HomingCannonball>());
	}
	
	public void MsgHitPickup() {
		missed = false;
	}
	
	public void OnCollisionEnter(Collision col) {
		// Sound plays only against layers 11 and 13, with volume scaled by impact speed: 12.5
		// units/s gives 0.5.
		if(col.gameObject.layer == 11 
		   || col.gameObject.layer == 13) {
			GetComponent<AudioSource>().PlayOneShot(collisionSound, col.relativeVelocity.magnitude / 25);
		}
		
		if(DeactivateOnCollision) {
			Deactivate();
		}
	}
	
	public void Deactivate(bool smoke = true) {
		if(smoke && smokeParticle != null) {
			GameObject smokeInstance = Instantiate(smokeParticle, transform.position, Quaternion.identity) as GameObject;

			PaintballCannonballScript script = GetComponent<PaintballCannonballScript>();

			if(script != null) {
				// Only paintball shots tint the smoke with their colour and schedule its removal
				// after 1.5 s.
				smokeInstance.GetComponent<ParticleSystem>().startColor = script.Color;
				smokeInstance.AddComponent<DestroyAfterTimeout>().timeout = 1.5f;
			}
		}
		
		// The shot is disabled rather than destroyed, so OnEnable resets the timer and its kills
		// when it is reused.
		gameObject.SetActive(false);
		
		if(trail && trail.GetComponent<ParticleSystem>() != null) {
			trail.SetActive(true);
			trail.GetComponent<ParticleSystem>().enableEmission = false;
		}
	}
	
	/// <summary>
	/// Each copy gets an upward impulse of 20, a small random sideways push, scale 2/quantity (4
	/// pieces at half size) and a 5 s lifetime. The original is then hidden without smoke; a
	/// quantity of 0 only hides it.
	/// </summary>
	public void Split(int quantity) {
		for(int i=0; i<quantity; i++) {
			GameObject cannonball = Instantiate(gameObject) as GameObject;
			Vector3 force = new Vector3(Random.Range(-.5f, .5f), 20.0f, 0.0f);
			cannonball.rigidbody.AddForce(force, ForceMode.Impulse);
			
			cannonball.transform.localScale = Vector3.one * 2.0f / quantity;
			
			cannonball.AddComponent<DestroyAfterTimeout>().timeout = 5.0f;
		}
		
		Deactivate(false);
	}
	
	public void Start() {
		StartCoroutine(activateParticles());
	}
	
	void OnEnable() {
		timeStart = Time.time;
		firstEnemyKilled = null;
		secondEnemyKilled = null;
		// The pool enables its shots once while the scene wakes, maybe before PauseControl does.
		if(PauseControl.instance != null) unpausedTimeStart = PauseControl.instance.UnpausedTime;
		canDesactivate = false;
	}
	
	public void Update() {
		if(LookForward) {
			gameObject.transform.LookAt(gameObject.transform.position + gameObject.rigidbody.velocity);
		}
		
		// Deactivation needs more than 4 s of Time.time since enabling, and then either a height
		// below -4 or more than 3 s of unpaused time.
		if(Time.time - timeStart > 4.0f) {
			canDesactivate = true;
		}
			
		if(canDesactivate){
			if(transform.position.y < -4.0f || PauseControl.instance.UnpausedTime - unpausedTimeStart > 3.0f) {
				Deactivate();
			}
		}
	}
	
	public void SetUpgraded(bool upgradedShot, string cannonId) {
		Upgraded = upgradedShot;
		UpgradedCannonId = cannonId;
		
		// The trail depends on the cannon currently selected in GameControl, not on cannonId.
		CannonInfo info = GameControl.instance.cannon.getCurrentCannonInfo();
		
		// An upgraded shot whose cannon names an upgraded trail loads that trail from Resources;
		// otherwise trailPrefab is used, and with neither the existing trail is kept.
		if(Upgraded && info.upgradedTrail != null) {
			Destroy(trail);
			trail = Instantiate(Resources.Load(info.upgradedTrail, typeof(GameObject)), transform.position, transform.rotation) as GameObject;
			
			ParticleSystem particleSystem;
			
			PaintballCannonballScript script = GetComponent<PaintballCannonballScript>();
			
			if(script != null) {
				trail.GetComponent<ParticleSystem>().startColor = script.Color;
			}
		
			// Parenting makes the trail travel with the shot.
			trail.transform.parent = transform;

			particleSystem = trail.GetComponent<ParticleSystem>();
			
			if(particleSystem != null) {
				particleSystem.enableEmission = false;
				particleSystem.Clear();
				particleSystem.Play();
				
				StartCoroutine(activateParticles());
			}
		} else if (trailPrefab != null) {
			Destroy(trail);
			trail = Instantiate(trailPrefab, transform.position, transform.rotation) as GameObject;
			trail.transform.parent = transform;
			ParticleSystem particleSystem = trail.GetComponent<ParticleSystem>();

			if(particleSystem != null) {
				// The trail starts cleared, playing and not emitting, and activateParticles turns
				// emission on after a frame.
				particleSystem.enableEmission = false;
				particleSystem.Clear();
				particleSystem.Play();
				StartCoroutine(activateParticles());
			}
		}
		
		for(int i=0; i<gameObject.transform.childCount; i++) {
			Transform childTransform = gameObject.transform.GetChild(i);
			
			// Children whose names start with "upgraded:" are shown only on upgraded shots.
			if(childTransform.name.StartsWith("upgraded:")) {
				childTransform.gameObject.SetActive(upgradedShot);
			}
		}
		
		// Lets other components on the shot react to the change; no receiver is required.
		SendMessage("OnUpgradeStatusChanged", null, SendMessageOptions.DontRequireReceiver);
	}
}
