/*
 * Drives the player's cannon. Awake builds a shared cannon database once, then ReinitCannon reads
 * the equipped cannon id and saved upgrade levels and swaps in the matching mesh, looping sound
 * and cannonball pool, giving pooled balls their per-cannon materials. Fire rolls a critical
 * chance from the saved level, plays the cannon's sound and a recoil animation, then takes one or
 * three balls from the pool and hands each to LaunchObject, which places and pushes it.
 * ReinitCannon must run before Fire, since it fills cannon_id, cannon_mesh and the pool that Fire
 * and RecoilCoroutine rely on.
 */
using UnityEngine;
using System.Collections;

public class CannonScript : MonoBehaviour {
	/// <summary>
	/// Upgrade levels are read from PlayerPrefs in ReinitCannon, each defaulting to 1; speedBall
	/// sets launch_force and criticalHit sets the chance of an upgraded shot in Fire.
	/// </summary>
	public int speedBall;
	public int strenghtBall;
	public int criticalHit;
	
	/// <summary>
	/// Distance along the cannon's forward axis from its origin to where balls appear; see
	/// GetLaunchPos.
	/// </summary>
	public float launch_offset;
	/// <summary>
	/// Impulse along the ball's forward axis at launch; ReinitCannon overwrites it for speed levels
	/// 1 to 5, otherwise the inspector value stays.
	/// </summary>
	public float launch_force = 100;
	public float recoilIntensity = 5;
	public float randomRecoilIntensity = 1;
	
	GameObject cannonball;
	public int poolSize;
	public float movementSpeed;
	/// <summary>
	/// Created on the first ReinitCannon and only reset with new prefabs on later calls, so it
	/// lives across cannon swaps.
	/// </summary>
	ObjectPool cannonballPool;
	
	public int sensibilidade;
	
	private float shakeIntensity;
	
	public float YAngleLimit;
	public float XAngleLowerLimit;
	public float XAngleUpperLimit;
	
	[System.NonSerialized]
	public bool WackyControls = false;
	[System.NonSerialized]
	public bool SmallBalls = false;
	
	/// <summary>
	/// Read by SleepyOverlay: above zero fades its overlay in, and zero lets it fade out.
	/// </summary>
	[System.NonSerialized]
	public int NumControlSlowers = 0;
	public bool isSleepy = false;
	[System.NonSerialized]
	public GameObject SleepyOverlay;
	
	public AudioClip Ballista;
	public AudioClip Chrome;
	public AudioClip Circus;
	public AudioClip EightBit;
	public AudioClip Gold;
	public AudioClip Pink;
	public AudioClip Potato;
	public AudioClip Skull;
	public AudioClip SpaceJockey;
	public AudioClip Stealth;
	public AudioClip SteelFlame;
	public AudioClip Tesla;
	public AudioClip Triple;
	public AudioClip Military;
	public AudioClip Paintball;
	public AudioClip Ice;
	
	public AudioSource LoopingSoundSource;
	public AudioClip LoopLava;
	public AudioClip LoopSteampunk;
	public AudioClip LoopSteelFlame;
	
	public AudioClip UpgradedCannonSound;
	
	/// <summary>
	/// Current cannon model, parented to this object; RecoilCoroutine moves it along local z.
	/// </summary>
	GameObject cannon_mesh;
	
    /// <summary>
    /// Static, so every instance shares one database, parsed from the text asset of the first
    /// Awake.
    /// </summary>
    public static CannonInfoDb cannonInfoDb = null;
    public TextAsset cannonInfoTextAsset;
	
	string cannon_id;
	
	/// <summary>
	/// Rest local z of the cannon mesh; recoil offsets are measured from it.
	/// </summary>
	float distanceCannon;
	
    public void Awake() {
        if (cannonInfoDb == null) {
            cannonInfoDb = new CannonInfoDb(cannonInfoTextAsset);
        }
		ReinitCannon();
		// Looked up in Awake because SleepyOverlay deactivates its own object in Start, and
		// GameObject.Find does not return inactive objects.
		SleepyOverlay = GameObject.Find("SleepyOverlay");
    }
	
	/// <summary>
	/// Can run again after the equipped cannon changes: it destroys the old mesh and resets the
	/// existing pool instead of building a new one.
	/// </summary>
	public void ReinitCannon() {
		this.cannon_id = StoreInfo.Get().equippedCannon;
		
		this.speedBall = PlayerPrefs.GetInt("speedBall", 1);
		this.strenghtBall = PlayerPrefs.GetInt("strenghtBall", 1);
		this.criticalHit = PlayerPrefs.GetInt("criticalHit", 1);
		
		// Example: speed level 3 gives an impulse of 120; a level outside 1 to 5 keeps the
		// previous launch_force.
		if(this.speedBall == 1)
		{
			this.launch_force = 85f;
		}
		else if(this.speedBall == 2)
		{
			this.launch_force = 100f;
		}
		else if(this.speedBall == 3)
		{
			this.launch_force = 120f;
		}
		else if(this.speedBall == 4)
		{
			this.launch_force = 130f;
		}
		else if(this.speedBall == 5)
		{
			this.launch_force = 150f;
		}
		
		// Only these three cannons have an ambient loop; for any other id the source is cleared
		// and stopped.
		switch (cannon_id) {
		case "hotrod":
			LoopingSoundSource.clip = LoopSteelFlame;
			break;
		case "steampunk":
			LoopingSoundSource.clip = LoopSteampunk;
			break;
		case "volcannon":
			LoopingSoundSource.clip = LoopLava;
			break;
		default:
			LoopingSoundSource.clip = null;
			LoopingSoundSource.Stop();
			break;
		}
		if (LoopingSoundSource.clip != null) {
			LoopingSoundSource.Play();
		}
		
		
		// Looked up by the equipped id; every step below depends on this entry.
		CannonInfo info = cannonInfoDb.items[this.cannon_id];
		
        // The previous model is destroyed so repeated calls leave only one mesh under the cannon.
        if (this.cannon_mesh != null) {
            Destroy(this.cannon_mesh);
        }
        this.cannon_mesh = Instantiate(Resources.Load(info.cannonMesh)) as GameObject;
		if (info.cannonMaterial != null) {
			this.cannon_mesh.renderer.sharedMaterial = Resources.Load(info.cannonMaterial) as Material;
		}
        Transform mesh_transform = this.cannon_mesh.transform;
        mesh_transform.parent = this.transform;
		this.distanceCannon = info.distanceCannon;
        mesh_transform.localPosition = new Vector3(0, 0, this.distanceCannon);
        // The model is turned 180 degrees about y relative to the cannon.
        mesh_transform.localEulerAngles = new Vector3(0, 180, 0);
		
        this.cannonball = Resources.Load(info.cannonballMesh) as GameObject;
		// Stays null when the cannon has no separate upgraded ball model, and the pool receives
		// that null.
		GameObject upgradedCannonball = null;
		if (info.upgradedCannonballMesh != null) {
			upgradedCannonball = Resources.Load(info.upgradedCannonballMesh) as GameObject;
		}
        if (this.cannonballPool == null) {
            this.cannonballPool = new ObjectPool();
            this.cannonballPool.Initialize(this.poolSize, this.cannonball, upgradedCannonball);
		} else {
            this.cannonballPool.Reset(this.cannonball, upgradedCannonball);
		}
		
		// Each pooled ball is briefly activated because GetComponentsInChildren skips inactive
		// objects by default, then deactivated again.
		if (info.cannonballMaterial != null) {
			Material cannonballMaterial = Resources.Load(info.cannonballMaterial) as Material;
			foreach (var cannonballInstance in this.cannonballPool.pool) {
				cannonballInstance.SetActive(true);
				if (cannonballInstance.renderer != null) {
					cannonballInstance.renderer.sharedMaterial = cannonballMaterial;
				}
				Renderer[] childRenderer = cannonballInstance.GetComponentsInChildren<Renderer>();
				foreach (var renderer in childRenderer) {
					renderer.sharedMaterial = cannonballMaterial;
				}
				cannonballInstance.SetActive(false);
			}
			// Upgraded balls also get the normal material here, unless an upgraded material below
			// replaces it.
			foreach (var cannonballInstance in this.cannonballPool.upgradedPool) {
				cannonballInstance.SetActive(true);
				if (cannonballInstance.renderer != null) {
					cannonballInstance.renderer.sharedMaterial = cannonballMaterial;
				}
				Renderer[] childRenderer = cannonballInstance.GetComponentsInChildren<Renderer>();
				foreach (var renderer in childRenderer) {
					renderer.sharedMaterial = cannonballMaterial;
				}
				cannonballInstance.SetActive(false);
			}
		}
		// Runs after the normal material, so it wins for upgraded balls; GetComponentsInChildren
		// also returns the root's own renderer.
		if (info.upgradedCannonballMaterial != null) {
			Material cannonballMaterial = Resources.Load(info.upgradedCannonballMaterial) as Material;
			foreach (var cannonballInstance in this.cannonballPool.upgradedPool) {
				cannonballInstance.SetActive(true);
				foreach (var renderer in cannonballInstance.GetComponentsInChildren<Renderer>()) {
					renderer.sharedMaterial = cannonballMaterial;
				}
				cannonballInstance.SetActive(false);
			}
		}
		
	}
	public CannonInfo getCurrentCannonInfo() {
		return cannonInfoDb.items[cannon_id];
	}

    public void OnDestroy() {
    }
	
	/// <summary>
	/// Two timed phases on the mesh's local z: 0.1 s easing back by 0.5 units, then 0.3 s easing
	/// forward, then a final snap to distanceCannon so no leftover offset stays after the last
	/// frame.
	/// </summary>
	private IEnumerator RecoilCoroutine() {
		float startingTime = Time.time;
		while (true) {
			float spotInTransition = (Time.time - startingTime) / 0.1f;
			if (spotInTransition >= 1) break;
			
			// Ease-in: at t 0.5 this gives 1 - sin(0.75π) ≈ 0.29, so the mesh sits about 0.15
			// back, and it reaches 1 only as t reaches 1.
			spotInTransition = 1 - Mathf.Sin((1 + spotInTransition) * Mathf.PI/2);
			this.cannon_mesh.transform.localPosition = 
				new Vector3(0, 0, this.distanceCannon - 0.5f*spotInTransition);
			if (spotInTransition >= 1) break;
			yield return new WaitForEndOfFrame();
		}
		
		startingTime = Time.time;
		while (true) {
			float spotInTransition = (Time.time - startingTime) / 0.3f;
			if (spotInTransition >= 1) break;
			
			// Ease-out: at t 0.5, sin(π/4) ≈ 0.71 puts the mesh about 0.15 behind rest.
			spotInTransition = Mathf.Sin(spotInTransition * Mathf.PI/2);
			if (spotInTransition > 1) spotInTransition = 1;
			this.cannon_mesh.transform.localPosition = 
				new Vector3(0, 0, this.distanceCannon - 0.5f + 0.5f*spotInTransition);
			yield return new WaitForEndOfFrame();
		}
		this.cannon_mesh.transform.localPosition = new Vector3(0, 0, this.distanceCannon);
	}
	
	/// <summary>
	/// Called once per shot; it needs ReinitCannon to have set cannon_id, cannon_mesh and the pool.
	/// </summary>
	public void Fire() {
		MissionsControl.Instance.OnCannonFired();
		
        // Critical Hit
		float criticalChance = 0f;
		// Example: level 4 gives 20, divided down to 0.2, so about one shot in five is upgraded;
		// any other level leaves the chance at 0.
		if(this.criticalHit == 1)
		{
			criticalChance = 3.0f;
		}
		else if(this.criticalHit == 2)
		{
			criticalChance = 7.0f;
		}
		else if(this.criticalHit == 3)
		{
			criticalChance = 10.0f;
		}
		else if(this.criticalHit == 4)
		{
			criticalChance = 20.0f;
		}
		else if(this.criticalHit == 5)
		{
			criticalChance = 30.0f;
		}
		criticalChance /= 100f;
		bool upgradedShot = (Random.Range(0f,1f) < criticalChance);
		// disable stealth cannon's recoil
		if (this.cannon_id!="stealth") {
			// Stopping and starting by name restarts the recoil when shots come faster than its
			// 0.4 seconds; a stop by string only reaches coroutines started by string.
			StopCoroutine("RecoilCoroutine");
			StartCoroutine("RecoilCoroutine");
		}
		
		AudioClip cannonSound;
		// Ids not listed fall back to the chrome sound.
		switch (this.cannon_id) {
			case "chrome":
				cannonSound = Chrome;
				break;
			case "hotrod":
				cannonSound = SteelFlame;
				break;
			case "stealth":
				cannonSound = Stealth;
				break;
			case "gold":
				cannonSound = Gold;
				break;
			case "skull":
				cannonSound = Skull;
				break;
			case "pink":
				cannonSound = Pink;
				break;
			case "tesla":
				cannonSound = Tesla;
				break;
			case "ballista":
				cannonSound = Ballista;
				break;
			case "circus":
				cannonSound = Circus;
				break;
			case "pixel":
				cannonSound = EightBit;
				break;
			case "space":
				cannonSound = SpaceJockey;
				break;
			case "potato":
				cannonSound = Potato;
				break;
			case "triple":
				cannonSound = Triple;
				break;
			case "military":
				cannonSound = Military;
				break;
			case "paintball":
				cannonSound = Paintball;
				break;
			case "ice":
				cannonSound = Ice;
				break;
			default:
				cannonSound = Chrome;
				break;
		}
		GetComponent<AudioSource>().PlayOneShot(cannonSound);
		
		// Checked because the extra sound is played at the main camera's position.
		if (Camera.main != null && upgradedShot) {
			AudioSource.PlayClipAtPoint(UpgradedCannonSound, Camera.main.transform.position);
		}
		
		//Triple shot
		int cannon_balls_number = (upgradedShot && this.cannon_id=="triple")?3:1;
		
		for(int i=0; i < cannon_balls_number; i++){
			
			GameObject instance = cannonballPool.GetInstanceFromPool(upgradedShot);

			ParticleSystem shootingStar = instance.GetComponent<ParticleSystem>();
			
			// Scale and particle size are set in both branches on each shot, so a reused ball
			// always gets the current size: 0.72 with SmallBalls, 1.5 otherwise.
			if (this.SmallBalls) {
				instance.transform.localScale = Vector3.one * 0.72f;
				if (shootingStar) {
					shootingStar.startSize = 0.4f;
				}
			} else {
				instance.transform.localScale = Vector3.one * 1.5f;
				if (shootingStar) {
					shootingStar.startSize = 1.0f;
				}
			}
			
			instance.GetComponent<CannonballScript>().SetUpgraded(upgradedShot, this.cannon_id);
			instance.GetComponent<CannonballScript>().DoGrowthEffect();
			
			// Upgraded stealth shots are made to home by adding a HomingCannonball component to
			// the pooled instance.
			if (upgradedShot && this.cannon_id == "stealth") {
				instance.AddComponent<HomingCannonball>();
			}
			
            // LaunchObject resets position and velocity, so the side offsets below have to come
            // after it.
            LaunchObject(instance);
			
			// The second and third balls of a triple shot move one unit left or right and one
			// down, then get a sideways impulse of 5 along their own x axis so the three fan out.
			if(i==1)
            {
				instance.transform.position += Vector3.left + Vector3.down;
                instance.rigidbody.AddRelativeForce(-5f, 0f, 0f, ForceMode.Impulse);
            }
			if(i==2)
            {
				instance.transform.position += Vector3.right + Vector3.down;
                instance.rigidbody.AddRelativeForce(5, 0, 0, ForceMode.Impulse);	
            }
		}
		
		GameControl.instance.Shots++;
	}
	
	/// <summary>
	/// The case is chosen by the instance's components. A squad chicken is dropped from above and
	/// ahead, with two copies beside it. A Komodo is placed at a fixed world point with no force.
	/// Anything else leaves from GetLaunchPos along the cannon's facing with launch_force. The same
	/// instance is returned.
	/// </summary>
	public GameObject LaunchObject (GameObject instance) {
		ChickenScript chickenScript = instance.GetComponent<ChickenScript>();
		if (chickenScript != null && chickenScript.Squad) {
			instance.rigidbody.velocity = Vector3.zero;
			instance.transform.position = GetLaunchPos() + new Vector3(0f, 15.0f, 40.0f);
			instance.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			instance.rigidbody.angularVelocity = Vector3.zero;
			// With identity rotation this push of 50 along (0,1,-1) sends it up and toward
			// negative z.
			instance.rigidbody.AddRelativeForce(new Vector3(0f, 1f, -1f) * 50, ForceMode.Impulse);
			
			// The copies are placed 10 units to the left and right of the first and pushed the
			// same way, giving three in all.
			GameObject chikken_copy2 = (GameObject) Object.Instantiate(instance);
			chikken_copy2.GetComponent<ChickenScript>().Squad = true;
			chikken_copy2.transform.position = chikken_copy2.transform.position + new Vector3(-10f, 0.0f, 0.0f);
			chikken_copy2.rigidbody.AddRelativeForce(new Vector3(0f, 1f, -1f) * 50, ForceMode.Impulse);
			
			GameObject chikken_copy3 = (GameObject) Object.Instantiate(instance);
			chikken_copy3.GetComponent<ChickenScript>().Squad = true;
			
			chikken_copy3.transform.position = chikken_copy3.transform.position + new Vector3(10f, 0.0f, 0.0f);
			chikken_copy3.rigidbody.AddRelativeForce(new Vector3(0f, 1f, -1f) * 50, ForceMode.Impulse);
		} else if (instance.GetComponent<KomodoScript>() != null){
			instance.rigidbody.velocity = Vector3.zero;
			instance.transform.position = new Vector3(0f, 20.0f, 17.0f);
		} else {
			instance.rigidbody.velocity = Vector3.zero;
			instance.transform.position = this.GetLaunchPos();
			// Rotation is copied from the cannon first, so the relative impulse below points along
			// the barrel.
			instance.transform.rotation = this.transform.rotation;
			instance.rigidbody.angularVelocity = Vector3.zero;
			instance.rigidbody.AddRelativeForce(Vector3.forward * this.launch_force, ForceMode.Impulse);
			CannonballScript cannonballScript = instance.GetComponent<CannonballScript>();
			if (cannonballScript && cannonballScript.RandomOrientation) {
				instance.transform.rotation = Random.rotation;
				instance.rigidbody.AddTorque(Random.insideUnitSphere);
			}
			// Paintball gets a second impulse of the same size, tilted slightly downward, on top
			// of the forward one.
			if (StoreInfo.Get().equippedCannon == "paintball") {
				instance.rigidbody.AddRelativeForce(new Vector3(0, -0.25f, 1).normalized * launch_force*1, ForceMode.Impulse);
			}
			// DontRequireReceiver lets meshes without a shoot animation ignore the message.
			this.cannon_mesh.SendMessage("DoShootAnim", null, SendMessageOptions.DontRequireReceiver);
			if (instance.GetComponent<CannonballScript>() != null && instance.GetComponent<CannonballScript>().Upgraded) {
				this.cannon_mesh.SendMessage("DoUpgradedShootAnim", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		return instance;
	}

	public void DoRecoil(float intensity){
	}
	public void DoShaking(float intensity){
	}
	
	/// <summary>
	/// Example: a cannon at the origin facing +z with launch_offset 3 gives (0, 0, 3).
	/// </summary>
	public Vector3 GetLaunchPos() {
		return transform.position + transform.forward * this.launch_offset;
	}
}
