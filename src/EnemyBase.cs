/*
 * Runs one enemy's life cycle. Awake rolls a prop theme, and Start settles the enemy onto terrain
 * and builds a floating health bar. Each cannonball contact reported through bodyPartHit lowers
 * life by an amount set by cannon strength, limb and enemy name; most upgraded balls kill outright
 * and set death-effect flags. die and dieInternal turn those flags into a ragdoll, a frozen body
 * or scattered objects in enableRagdoll. A static two-slot corpse list and LateUpdate's timer
 * remove bodies, and OnEnable/die/OnDisable keep GameControl's AliveEnemies count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
	/// <summary>
	/// Seconds used twice: as the DestroyAfterTimeout timeout for released props and spawned
	/// pieces, and, minus one, as the delay after which LateUpdate removes a dead enemy.
	/// </summary>
	private const float disappearAfterDeathTime = 5;
	/// <summary>
	/// Number of corpses kept at once; addDeadEnemy removes the oldest when another enemy dies past
	/// this count.
	/// </summary>
	private const int MAX_DEAD_ENEMIES = 2;

	/// <summary>
	/// Minimum relative collision speed a cannonball needs before bodyPartHit counts the contact as
	/// a hit.
	/// </summary>
	public float resilience;
	/// <summary>
	/// Current hit points; Start copies the starting value into startLife, which the health bar
	/// divides by.
	/// </summary>
	public int life;
	public float hitTimeoutLength;
	[NonSerialized]
	public float difficultyMultiplier;
	
	[NonSerialized]
	public BridgeCreator bridge;
	
	[NonSerialized]
	public Transform targetWaypoint;
	/// <summary>
	/// Ragdoll root. Its rigidbody is never stripped or turned into a box, it becomes the enemy's
	/// parent at death, and disappear destroys it separately.
	/// </summary>
	public GameObject rootBone;

    public int scoreValue;

	/// <summary>
	/// Makes sfxParticle spawn only on the first lethal hit, even if bodyPartHit reports more than
	/// one.
	/// </summary>
	bool alreadyShowSfx = false;
	public GameObject sfxParticle;

    public GameObject hitParticle;
	public GameObject smokeParticle;
	
	public AudioClip spawnSound;
	public AudioClip[] hitSounds;
	public AudioClip[] victorySounds;
	public AudioClip[] screamSounds;
	/// <summary>
	/// Root-bone speed above which a dead enemy screams; Update sets it to 999999 after the first
	/// scream so it plays once.
	/// </summary>
	public float screamVelocity;
	public AudioSource soundEmitter;

	public GameObject heldObject;
	
	/// <summary>
	/// Weighted prop set. Chance is read only for entries after the first, and the first entry is
	/// the fallback. Each slot in Slots holds alternatives, of which at most one is shown.
	/// </summary>
	[Serializable]
	public class PropTheme
	{
		public float Chance;
		public PropList[] Slots;
	}

	[Serializable]
	public class PropList
	{
		public GameObject[] Props;
	}

	public String OriginalPrefabName;

    public PropTheme[] PropThemes;

    /// <summary>
    /// Theme chosen in Awake; enableRagdoll releases only this theme's visible props.
    /// </summary>
    PropTheme _activePropTheme;
	
	protected Animation anim;
	protected float deathTime;
	protected float collRadius;
	[NonSerialized]
	public bool isRagdoll = false;

    public SkinnedMeshRenderer FaceMesh;
    public Material FaceMaterialOnRagdoll;

	/// <summary>
	/// Death-effect flags, all false until bodyPartHit sets them from an upgraded ball's id;
	/// enableRagdoll and dieInternal read them when the enemy dies.
	/// </summary>
	bool _disappearInsteadOfTurningIntoRagdoll = false;
	public bool deductsLife = true;
	bool _freezeUponDeath = false;
	bool _spaceEffect = false;
	Material _specialRagdollMaterial = null;
	GameObject _transformIntoObjects = null;
	bool _useTextureFromEnemyOnTransformedObjects = false;

	bool _pinkEffect = false;
	bool _steampunkEffect = false;
	bool _addFireParticlesToRunner = false;
	bool _addGreaseParticlesToRunner = false;
	bool _addPaintParticlesToRunner = false;
	Color _paintColor;

	bool _goldEffectOnDeath = false;
	bool _electrifyOnDeath = false;
	GameObject _attachObject;

	[NonSerialized]
	public bool alive = true;

	/// <summary>
	/// Cannon strength copied from the cannon in Awake and again in OnEnable;
	/// HowManyPointHaveToDeduct branches on it.
	/// </summary>
	int strenghtLevel;
	/// <summary>
	/// Weighted roll over PropThemes[1..]: each entry wins if the roll is at or below its Chance,
	/// otherwise its Chance is subtracted. Example: Chances 0.3 and 0.2 with roll 0.45 give 0.45
	/// &gt; 0.3, then 0.15 ≤ 0.2, so entry 2 wins. A roll beyond the summed chances leaves entry 0
	/// with propThemeIsSet false.
	/// </summary>
	public void Awake()
	{
		cannonBallHit= null;
        strenghtLevel = GameControl.instance.cannon.strenghtBall;
        this.anim = this.GetComponentInChildren<Animation>();
		this._activePropTheme = null;
		bool propThemeIsSet = false;
		if (this.PropThemes.Length > 0)
		{
			this._activePropTheme = this.PropThemes[0];
			float roll = UnityEngine.Random.Range(0f, 1f);
			for (var i = 1; i < this.PropThemes.Length; i++)
			{
				if (roll <= this.PropThemes[i].Chance)
				{
					this._activePropTheme = this.PropThemes[i];
					propThemeIsSet = true;
					break;
				}
				roll -= this.PropThemes[i].Chance;
			}
		}



        // Every prop of every theme is touched so that props of losing themes are hidden.
        // Colliders are off and bodies kinematic so props ride along with the enemy until
        // enableRagdoll frees them.
        foreach (var theme in this.PropThemes)
        {
            var isActivePropTheme = theme == this._activePropTheme;
			var keptSlots = new List<PropList>(theme.Slots);
			// This runs only when the fallback theme won. It keeps a random count from 0 to
			// Slots.Length of slots and removes random slots until that many remain.
			if(!propThemeIsSet)
			{
				// Integer Random.Range excludes its upper bound, so this yields 0 to Slots.Length
				// inclusive; Slots.Length keeps all slots.
				int propsToShow = UnityEngine.Random.Range(0, theme.Slots.Length+1);
				if(propsToShow < theme.Slots.Length)
				{
					
					while(keptSlots.Count>propsToShow)
					{
						keptSlots.RemoveAt(UnityEngine.Random.Range(0, keptSlots.Count));
					}
				}
			}

			foreach (var slot in theme.Slots)
			{
				// One prop index per slot. An empty slot gets 0 and the inner loop does nothing.
				int propChoice = UnityEngine.Random.Range(0, slot.Props.Length);
				for (var a = 0; a < slot.Props.Length; a++)
                {
                    var prop = slot.Props[a];
					// A prop shows only if its theme is active, it is the slot's chosen index, and
					// either the theme was won by roll or its slot survived the random trimming
					// above.
					prop.SetActive(isActivePropTheme && a == propChoice && (propThemeIsSet || keptSlots.Contains(slot)));
                    prop.collider.enabled = false;
                    prop.rigidbody.isKinematic = true;
                }
            }
        }
    }

	/// <summary>
	/// Hides every prop in every theme, whether or not that theme is active.
	/// </summary>
	public void DisableAllProps()
	{
		foreach (var theme in this.PropThemes)
		{
			foreach(var slot in theme.Slots)
			{
				foreach(var gameObject in slot.Props)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Destroys every prop object of every theme, not only the active one.
	/// </summary>
	public void DestroyAllProps()
	{
		foreach (var theme in this.PropThemes)
		{
			foreach(var slot in theme.Slots)
			{
				foreach(var gameObject in slot.Props)
				{
					Destroy(gameObject);
				}
			}
		}
	}

    public void Start()
	{
		// Starting life is captured here, after inspector values are applied, for the health-bar
		// ratio in Update.
		startLife = life;
		collRadius = GetComponent<CapsuleCollider>().radius;
		
		soundEmitter.PlayOneShot(spawnSound);
		
		// Enemies that have none of these components are lowered onto the ground before the spawn
		// smoke appears.
		if(GetComponent<ScubaEnemy>() == null && GetComponent<BalloonsEnemy>() == null && GetComponent<ParachuteEnemy>() == null && GetComponent<JetpackEnemy>() == null && GetComponent<EvilMage>() == null)
        {
            RaycastHit hit;
            var step = new Vector3(0,-0.5f,0);
            // Casts a sphere of the collider radius down 2*collRadius from 2*collRadius above the
            // pivot, against layer 13 only. Each miss moves the enemy 0.5 units down, repeating
            // until the cast hits.
            while( !Physics.SphereCast(transform.position + Vector3.up * 2 * collRadius, collRadius, Vector3.down, out hit, 2 * collRadius, 1 << 13) )
            { //offset the enemy until is above terrain
                    transform.position += step;
            }
            
            Instantiate(smokeParticle, transform.position + transform.up * 1.8f, Quaternion.identity);
        }




		// Health-bar offsets depend on name substrings, and the first match wins. A name
		// containing both "Tough" and "Tall" gets the Tough height and the default posX.
		if(GetComponent<TreasureEnemy>()==null && GetComponent<EvilMage>()==null)
		{
			altura = 3.5f;
			posX = -.5f;
			if(name.Contains("Tough"))
			{
				altura = 4.5f;
			}
			else if(name.Contains("Tall")||name.Contains("Spy"))
			{
				altura = 3.9f;
				posX = -1.3f;
			}
			else if(name.Contains("Scub"))
			{
				posX = 0f;
			}
			else if(name.Contains("Girl"))
			{
				altura = 2.2f;
			}
			// Two separate sprites of the same size; depth -1 draws the background one behind the
			// bar that Update recolors and shrinks.
			healthBarFundo = new GameObject();
			healthBarFundo.AddComponent<UISprite>();
			UISprite healthFundo = healthBarFundo.GetComponent<UISprite>();
			healthFundo.atlas = HudController.instance.healthBarAtlas;
			healthFundo.spriteName = "fundo";
			healthFundo.SetDimensions(1500,398);
			healthFundo.depth = -1;
			healthBar = new GameObject();
			healthBar.AddComponent<UISprite>();
			healthBarSprite = healthBar.GetComponent<UISprite>();
            healthBarSprite.atlas = HudController.instance.healthBarAtlas;
			healthBarSprite.spriteName = "verde";
			healthBarSprite.SetDimensions(1500,398);
		}
	}

	public void OnEnable()
	{
		// Without GameControl there is no counter to update, so nothing is counted.
		if (GameControl.instance == null)
			return;

		GameControl.instance.AliveEnemies++;
		strenghtLevel = GameControl.instance.cannon.strenghtBall;
	}
	public void OnDisable()
	{
		if (GameControl.instance == null)
			return;
		
		// die already decremented AliveEnemies and set Idied, so disabling a dead enemy must not
		// decrement again.
		if (!Idied)
			GameControl.instance.AliveEnemies--;
	}
	
	/// <summary>
	/// Converts the enemy into its death form, once only (isRagdoll guard). The pixel/skull
	/// transform and gold branches return early and skip the later effects. The other paths end
	/// with colliders on layer 18 and the enemy reparented under its root bone.
	/// </summary>
	void enableRagdoll()
	{
		if(isRagdoll)
			return;
		
		isRagdoll = true;
		
		if(anim!=null)
			anim.Stop();
		
		if(heldObject!=null)
		{
			heldObject.transform.parent = transform.parent;
			heldObject.rigidbody.isKinematic = false;
			// Released objects inherit the enemy's velocity scaled by a random factor from 0.5 to
			// 1.5, plus a random spin.
			heldObject.rigidbody.velocity = rigidbody.velocity*(UnityEngine.Random.value+0.5f);
			heldObject.rigidbody.AddRelativeTorque(UnityEngine.Random.insideUnitSphere*20,ForceMode.VelocityChange);
		}


        // Props fly off only when the body is not frozen. Each gets a Splasher copying the sound
        // from a Splasher in the enemy's children, and a DestroyAfterTimeout so it vanishes after
        // disappearAfterDeathTime.
        if (_activePropTheme != null && this._freezeUponDeath == false)
        {
            foreach(var slot in _activePropTheme.Slots)
			{
				foreach(var prop in slot.Props)
				{
					if(prop == null || !prop.activeSelf)
						continue;

		            prop.layer = 18;
		            Splasher s = prop.AddComponent<Splasher>();
		            s.splashingSound = this.GetComponentInChildren<Splasher>().splashingSound;
		            DestroyAfterTimeout d = prop.AddComponent<DestroyAfterTimeout>();
		            d.timeout = disappearAfterDeathTime;
		            d.smokeParticle = smokeParticle;
		            prop.transform.parent = transform.parent;
					prop.collider.enabled = true;
					prop.rigidbody.isKinematic = false;
					prop.rigidbody.velocity = rigidbody.velocity*(UnityEngine.Random.value+0.5f);
					prop.rigidbody.AddRelativeTorque(UnityEngine.Random.insideUnitSphere*20,ForceMode.VelocityChange);
					if(_spaceEffect)
					{
						prop.rigidbody.useGravity = false;
						prop.rigidbody.drag = 0.75f;
						prop.rigidbody.angularDrag = 0.9f;
					}
				}
			}
        }
		
		// Collected before any branch destroys rigidbodies, so the loops below iterate over the
		// full set.
		Rigidbody[] bodyParts = gameObject.GetComponentsInChildren<Rigidbody>();

        if (_specialRagdollMaterial != null)
		{
			// renderer.materials returns a copy, so the array is edited and assigned back. Every
			// slot of every skinned mesh gets the special material.
			foreach(SkinnedMeshRenderer skinnedMeshRenderer in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				Material[] materials = skinnedMeshRenderer.materials;
				for (int i = 0; i < materials.Length; i++) 
				{
					materials[i] = _specialRagdollMaterial;
				}
				skinnedMeshRenderer.materials = materials;
			}
			if(FaceMesh != null)
				FaceMesh.material = _specialRagdollMaterial;
		}
		else if (FaceMesh != null && FaceMaterialOnRagdoll != null)
			FaceMesh.material = FaceMaterialOnRagdoll;

		// Builds one template object, clones it per body part that has a collider (the root bone
		// excepted), then destroys the template and removes the enemy without smoke.
		if(_transformIntoObjects != null)
		{
			GameObject dummy = (GameObject)Instantiate (_transformIntoObjects);
			dummy.layer = 18;
			Splasher s = dummy.AddComponent<Splasher>();
			s.splashingSound = this.GetComponentInChildren<Splasher>().splashingSound;
			DestroyAfterTimeout d = dummy.AddComponent<DestroyAfterTimeout>();
			d.timeout = disappearAfterDeathTime;
			d.smokeParticle = smokeParticle;
            // The template's collider is half a unit; each clone's localScale is then set to the
            // part's bounds extents.
            BoxCollider collider = dummy.AddComponent<BoxCollider>();
            collider.center = Vector3.zero;
            collider.size = Vector3.one / 2;
            dummy.AddComponent<Rigidbody>();
			foreach(Rigidbody bodyPart in bodyParts)
			{
				// The root bone stays a rigidbody, and parts without a collider are skipped.
				if (bodyPart != this.rootBone.rigidbody)
				{
					if(bodyPart.collider == null)
						continue;

					// Removing the joint and rigidbody lets the clone replace the limb physically.
					Destroy (bodyPart.GetComponent<CharacterJoint>());
					Destroy (bodyPart);

                    GameObject box = (GameObject)Instantiate(dummy);
					box.transform.parent = transform.parent;
					box.transform.position = bodyPart.collider.bounds.center;
					box.transform.rotation = bodyPart.collider.transform.rotation;
					box.transform.localScale = bodyPart.collider.bounds.extents;
					
					box.rigidbody.velocity = rigidbody.velocity;
					box.rigidbody.AddRelativeTorque(UnityEngine.Random.insideUnitSphere*120,ForceMode.VelocityChange);
					box.rigidbody.AddForce(UnityEngine.Random.Range(-1f,1f), UnityEngine.Random.Range(2f,3f), UnityEngine.Random.Range(-0.5f, 0.5f), ForceMode.Impulse);

                    // Case-sensitive substring check; only a part whose name contains lowercase
                    // "head" gets a screamer tied to its box.
                    if (bodyPart.name.Contains("head"))
                    {
                        GameObject screamerObject = new GameObject("screamer");
                        screamerObject.transform.parent = box.transform;

						Screamer screamer = screamerObject.AddComponent<Screamer>();
                        AudioSource source = box.AddComponent<AudioSource>();
                        source.rolloffMode = AudioRolloffMode.Linear;

						screamer.SetCustom(source, screamSounds[UnityEngine.Random.Range(0, screamSounds.Length)], box.rigidbody, screamVelocity);
                    }
					
					if(_useTextureFromEnemyOnTransformedObjects)
					{
						SkinnedMeshRenderer[] skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
						foreach(SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
						{
							// Only the first skinned mesh's material is used; the break ends the
							// loop after one pass.
							box.renderer.material = skinnedMeshRenderer.material;
							break;
						}
						
						if(bodyPart.name.Contains("head") && FaceMaterialOnRagdoll != null)
							box.renderer.material = FaceMaterialOnRagdoll;
					}
				}
			}
			Destroy(dummy);
			
			disappear (false);
			return;
		}

		
		// Frozen death: every non-root rigidbody and its joints are removed, so the body moves as
		// one piece on the root bone. Splashing is limited to once.
		if(_freezeUponDeath)
		{
			if(rootBone.GetComponent<Splasher>() != null)
				rootBone.GetComponent<Splasher>().SplashOnlyOnce = true;
			rootBone.rigidbody.isKinematic = false;
			rootBone.rigidbody.velocity = rigidbody.velocity;
			foreach(Rigidbody bodyPart in bodyParts)
			{
				if(bodyPart != rootBone.rigidbody)
				{
					Destroy (bodyPart.GetComponent<FixedJoint>());
					Destroy (bodyPart.GetComponent<CharacterJoint>());
					Destroy (bodyPart);
				}
			}
		}
		else
		{
			foreach(Rigidbody bodyPart in bodyParts)
			{
				bodyPart.isKinematic = false;
				//Over ride inertia so fat foot guys go down smoothly with a land
				if(!gameObject.name.Equals("FatEnemy(Clone)")
				    && !gameObject.name.Equals("FatMedieval(Clone)")
				    && !gameObject.name.Equals("FatPirate(Clone)"))
				{
					bodyPart.velocity = rigidbody.velocity;
				}

				// Floating effect: no gravity on any part; only the root is damped, so limbs keep
				// drifting while the torso slows.
				if(_spaceEffect)
				{
					bodyPart.useGravity = false;
					if(bodyPart == rootBone.rigidbody)
					{
						bodyPart.drag = 0.8f;
						bodyPart.angularDrag = 0.95f;
					}
					else
					{
						bodyPart.drag = 0;
						bodyPart.angularDrag = 0;
					}
				}
			}
		}

		if(_pinkEffect)
		{
			GameObject part = (GameObject)Instantiate(Resources.Load("pink_set/RainbowTrail", typeof(GameObject)));
			part.transform.parent = gameObject.transform;
			part.transform.localPosition = Vector3.up;
			
			// Upward impulse of 250 on the root bone.
			rootBone.rigidbody.AddForce(Vector3.up*250, ForceMode.Impulse);
		}
		
		if(_steampunkEffect)
		{
            rootBone.gameObject.AddComponent<SteampunkEffect>();
		}
		
		if(_addFireParticlesToRunner)
		{
			GameObject part = (GameObject)Instantiate(Resources.Load("ballista_set/FireOnEnemyParticles", typeof(GameObject)));
			part.transform.parent = gameObject.transform;
			part.transform.localPosition = Vector3.up;
		}
		if(_addGreaseParticlesToRunner)
		{
			GameObject part = (GameObject)Instantiate(Resources.Load("hotrod_set/HotrodUpgradedOnEnemy", typeof(GameObject)));
			part.transform.parent = gameObject.transform;
			part.transform.localPosition = Vector3.up;
		}
		
		if(_addPaintParticlesToRunner)
		{
			GameObject part = (GameObject)Instantiate(Resources.Load("paintball_set/PaintTrail", typeof(GameObject)));
			part.transform.parent = gameObject.transform;
			part.transform.localPosition = Vector3.up;
			part.GetComponent<ParticleSystem>().startColor = _paintColor;
		}
		
		// _goldEffectOnDeath is set on about 20% of gold hits. The particles are parented to the
		// enemy's parent so they outlive it and are destroyed after 6 s. The enemy vanishes
		// without smoke and 10 money is added.
		if(_goldEffectOnDeath)
		{
			GameObject part = (GameObject)Instantiate(Resources.Load("gold_set/UpgradedGoldParticles", typeof(GameObject)));
			part.transform.parent = gameObject.transform.parent;
			part.transform.position = gameObject.transform.position;
			Destroy(part, 6.0f);
			
			disappear(false);
			HudController.instance.UpdateMoney(10);
			HudController.instance.coin.Play();
            
			return;
		}
		
		if(_attachObject!=null)
		{
			GameObject go = (GameObject)Instantiate(_attachObject);
			go.transform.parent = gameObject.transform;
			// The attached object is centred at half the collider height and scaled to the
			// collider's bounds size.
			go.transform.localPosition = Vector3.up * gameObject.collider.bounds.size.y / 2;
            go.transform.localScale = new Vector3(gameObject.collider.bounds.size.x, gameObject.collider.bounds.size.y, gameObject.collider.bounds.size.z);
		}
		
		if (_electrifyOnDeath)
		{
			rootBone.AddComponent<Electrified>();
		}
		
		// Every collider in the hierarchy, the enemy's own included, moves to layer 18, the same
		// layer given to released props and spawned pieces.
		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach(Collider coll in colliders)
        {
            coll.gameObject.layer = 18;
		}
		
		// Swaps the hierarchy: the root bone is detached first so the enemy can then become its
		// child and follow the ragdoll.
		rootBone.transform.parent = transform.parent;
		transform.parent = rootBone.transform;
		
		rootBone.rigidbody.AddRelativeTorque(UnityEngine.Random.insideUnitSphere*120,ForceMode.VelocityChange);
		gameObject.SetActive(true);
		
		GameObject ragdollScreamer = new GameObject("screamer");
		ragdollScreamer.transform.parent = gameObject.transform;
		ragdollScreamer.AddComponent<Screamer>();
	}
	/// <summary>
	/// Time.time of the first dead LateUpdate; 0 means not yet recorded.
	/// </summary>
	private float tempoInicial;
	
	int startLife;
	GameObject healthBarFundo;
	GameObject healthBar;
	UISprite healthBarSprite;
	private float altura;
	private float posX;
	/// <summary>
	/// A dead enemy is removed once Time.time passes the first dead frame plus 4 s (e.g. first dead
	/// frame at 10.0, removal after 14.0). The bar objects are placed at the enemy's local position
	/// plus (posX, altura, 0).
	/// </summary>
	public void LateUpdate()
	{
		if(!alive)
		{
			if(tempoInicial == 0)
				tempoInicial = Time.time;
			
			if(tempoInicial+(disappearAfterDeathTime-1) < Time.time)
				this.disappear();
		}
		
		if(healthBar!= null)
		{
			healthBar.transform.position = new Vector3(posX, altura, 0)+transform.localPosition;
			healthBarFundo.transform.position = new Vector3(posX, altura, 0)+transform.localPosition;
		}
	}

	/// <summary>
	/// Sprite name to switch to. Once set it persists, so the color only moves forward.
	/// </summary>
	string proxMaterial;
	public void Update()
	{
		if(PauseControl.instance.gamePaused)
		{
			return;
		}

		// Bar color changes only for starting life 3 or 2, and the visible width is
		// life/startLife. Example: startLife 3, life 2 gives "laranja" and grade 0.667; the float
		// casts avoid integer division yielding 0.
		if(GetComponent<TreasureEnemy>()==null && alive)
		{
			if(startLife == 3)
			{
				if(life == 2)
					proxMaterial = "laranja";
				else if(life == 1)
					proxMaterial = "vermelho";
			}
			else if(startLife == 2)
			{
				if(life == 1)
					proxMaterial = "amarelo";
			}
			
			if(proxMaterial != null)
				healthBarSprite.spriteName = proxMaterial;
			
			// drawRegion keeps the sprite's current y and w and sets x from 0.01 to grade.
			float grade = (float)life/(float)startLife;
			healthBarSprite.drawRegion = new Vector4(0.01f, healthBarSprite.drawingDimensions.y, grade, healthBarSprite.drawingDimensions.w);
		}
		
		// While dead, position tracks the object each frame. The squared comparison avoids a
		// square root.
		if(!alive)
		{
			position = gameObject.transform.position;
			if(rootBone.rigidbody.velocity.sqrMagnitude > screamVelocity * screamVelocity)
			{
				int sound = UnityEngine.Random.Range(0, screamSounds.Length);
				soundEmitter.PlayOneShot(screamSounds[sound]);
				
				screamVelocity = 999999;
			}
		}
	}
	public Vector3 position;
	bool Idied;
	
	/// <summary>
	/// Runs once per enemy (Idied guard). It removes the health bar, adds 10 score and one combo,
	/// decrements AliveEnemies, notifies components via MsgEnemyDie and counts a kill, all before
	/// dieInternal builds the ragdoll.
	/// </summary>
	public void die()
	{
		if(Idied) return;

		if(healthBarFundo != null)
		{
			Destroy (healthBarFundo);
			Destroy (healthBar);
		}

		life = 0;
		Idied = true;

        HudController.instance.UpdateScore(10f, false);
		HudController.instance.combo++;
        GameControl.instance.AliveEnemies--;
		SendMessage("MsgEnemyDie",this, SendMessageOptions.DontRequireReceiver);

		GameControl.instance.Kills++;
		
		dieInternal(); 
	}
	
	/// <summary>
	/// Marks the enemy dead and tags it "dead_enemy". A non-unit scale is reset with a smoke puff
	/// before the ragdoll is built. The corpse is registered in the static list, and the missions
	/// system is told last.
	/// </summary>
	protected void dieInternal()
	{
		alive = false;
		gameObject.tag="dead_enemy";
		if(transform.localScale != Vector3.one)
		{
			transform.localScale = Vector3.one;
			Instantiate(smokeParticle, transform.position, Quaternion.identity);
		}
		enableRagdoll();
		addDeadEnemy(this);
		
		// The ragdoll is still built before this removal.
		if(_disappearInsteadOfTurningIntoRagdoll)
			disappear (false);

		MissionsControl.Instance.OnEnemyDefeated(this);
	}
	
	/// <summary>
	/// Moves non-null entries to the front in their order and nulls the rest. Example: [null, A]
	/// becomes [A, null]. Destroyed enemies compare equal to null under Unity's == and drop out
	/// too.
	/// </summary>
	static void compactArray(EnemyBase[] arr)
	{
		int i = 0;
		int j = 0;
		for(; i<arr.Length; i++)
		{
			if(arr[i] != null)
			{
				arr[j++] = arr[i];
			}
		}
		
		while(j<arr.Length)
		{
			arr[j++] = null;
		}
	}
	
	static EnemyBase[] deadEnemies = new EnemyBase[MAX_DEAD_ENEMIES];
	/// <summary>
	/// With both slots full after compaction, the oldest corpse at index 0 disappears with smoke
	/// and the rest shift left. Example: [A, B] with C dying removes A and leaves [B, C].
	/// </summary>
	static void addDeadEnemy(EnemyBase self)
	{
		compactArray(deadEnemies);
		
		if(deadEnemies[MAX_DEAD_ENEMIES-1] != null)
		{
			deadEnemies[0].disappear(true);
			for(int i=1; i<MAX_DEAD_ENEMIES; i++)
			{
				deadEnemies[i-1] = deadEnemies[i];
			}
		}
		deadEnemies[MAX_DEAD_ENEMIES-1] = self;
	}
	
	/// <summary>
	/// Returns how much life a normal hit removes, and shows the headshot label for head limbs. The
	/// default is 1, raised by cannon strength levels 2 to 5 according to name substrings and
	/// whether the limb is a head.
	/// </summary>
	private int HowManyPointHaveToDeduct(Transform limb)
	{
		bool isHead = false;
		// Unanchored match: a name containing "_head" followed by two digits anywhere counts as a
		// head.
		if(new Regex(".*?_head\\d\\d").Match(limb.name).Success)
		{
			isHead = true;

			// Jetpack, pixie and balloon enemies get no headshot label; scuba enemies get it at a
			// separate depth and height.
			if(GetComponent<JetpackEnemy>()==null && GetComponent<PixieEnemy>()==null && GetComponent<BalloonsEnemy>()==null && GetComponent<ScubaEnemy>()==null)
			{
				Component headshotMsg = HudController.instance.headshotMsgTf;
				UILabel lb = headshotMsg.transform.GetComponent<UILabel>();
				
				lb.transform.position = new Vector3(posX+transform.localPosition.x,0,lb.transform.position.z);
				
				lb.transform.localPosition = new Vector3(lb.transform.localPosition.x,1600,lb.transform.localPosition.z);
				
				lb.transform.gameObject.SetActive(true);
			}
			else if(GetComponent<ScubaEnemy>() != null)
			{
				Component headshotMsg = HudController.instance.headshotMsgTf;
				UILabel lb = headshotMsg.transform.GetComponent<UILabel>();
				
				lb.transform.position = new Vector3(posX+transform.localPosition.x,0,0);
				
				lb.transform.localPosition = new Vector3(lb.transform.localPosition.x,-5000,18000);
				
				lb.transform.gameObject.SetActive(true);
			}
		}

		int pointsToDeduct = 1;
		if(strenghtLevel == 2)
		{
            if ((gameObject.name.Contains("Fat") && (isHead)))
			{
				pointsToDeduct = 2;
			}
		}
		if(strenghtLevel == 3)
		{
			//    - Cannonball Level 3 = dá 2 pontos em inimigo Fat e 2 pontos em Inimigo Tough (Head)
			//    - Cannonball Level 3 = dá 1 ponto em inimigo Tough (Stomach e Limb)
			if(gameObject.name.Contains("Fat"))
			{
				pointsToDeduct = 2;
			}
			else if(gameObject.name.Contains("Tough") && !gameObject.name.Contains("Parachute") && !gameObject.name.Contains("Balloons") && (isHead))
			{
				pointsToDeduct = 2;
			}
		}
		if(strenghtLevel == 4)
		{
			//    - Cannonball Level 4 = dá 2 pontos em inimigo Fat e Inimigo com Balloons (Body)
			//    - Cannonball Level 4 = dá 3 pontos em inimigo Tough (Head)
			//    - Cannonball Level 4 = dá 2 pontos em inimigo Tough (Stomach e Limb)

			if(gameObject.name.Contains("Fat"))
			{
				pointsToDeduct = 2;
			}
			else if(gameObject.name.Contains("Tough") && !gameObject.name.Contains("Parachute") && !gameObject.name.Contains("Balloons"))
			{
				// At level 4 a Tough enemy hit off the head loses 2 only while at 3 life;
				// otherwise the default 1 applies.
				if(isHead)
					pointsToDeduct = 3;
				else if(life==3)
					pointsToDeduct = 2;
			}
			else if(gameObject.name.Contains("Balloons"))
			{
				pointsToDeduct = 2;
			}

		}
		if(strenghtLevel == 5)
		{
			//    - Cannonball Level 5 = dá 2 pontos em inimigo Fat e Inimigo com Parachute (Body)
			//    - Cannonball Level 5 = dá 3 pontos em inimigo Tough
			//    - Cannonball Level 5 = dá 2 pontos em inimigo Parachute (Stomach e Legs)
			if(gameObject.name.Contains("Fat"))
			{
				pointsToDeduct = 2;
			}
			else if(gameObject.name.Contains("Tough") && !gameObject.name.Contains("Parachute") && !gameObject.name.Contains("Balloons"))
			{
				pointsToDeduct = 3;
			}
			else if(gameObject.name.Contains("Parachute"))
			{
				// At level 5 a Parachute head hit removes 3; other limbs remove 2 only while life
				// is 3.
				if(isHead)
					pointsToDeduct = 3;
				else if(life==3)
					pointsToDeduct = 2;
			}
		}
		return pointsToDeduct;
	}

	GameObject cannonBallHit= null;
	/// <summary>
	/// Filters repeated contacts from the same ball. The first call records the ball and returns
	/// true without starting the clear timer. Each later call starts a clearCannonBall coroutine
	/// that forgets the recorded ball after 0.2 s, and returns false only for the recorded ball.
	/// </summary>
	public bool canHurt(GameObject cannonBall)
	{
		if(cannonBallHit == null)
		{
			cannonBallHit = cannonBall;
			return true;
		}
		else
		{
			StartCoroutine("clearCannonBall");
			if(cannonBallHit==cannonBall)
			{
				return false;
			}
			else
			{
				cannonBallHit = cannonBall;
				return true;
			}
		}
	}

	IEnumerator clearCannonBall()
	{
		yield return new WaitForSeconds(.2f);
		cannonBallHit = null;
	}
	
	/// <summary>
	/// Entry point for a limb collision. Only fast cannonball contacts change life, and only when
	/// the ball has a CannonballScript. Any object that passes canHurt, cannonball or not, gets
	/// MsgHitEnemy at the end.
	/// </summary>
	public void bodyPartHit( Collision col, BodyPartEnum bodyPart, Transform limb)
	{
		if(!canHurt(col.gameObject))
		{
			return;
		}
		CannonballScript ballScript = col.gameObject.GetComponent<CannonballScript>();
		
		if (col.gameObject.CompareTag("cannonball"))
		{
			if (col.relativeVelocity.magnitude > resilience)
			{
				int sound = UnityEngine.Random.Range(0, hitSounds.Length);
				soundEmitter.PlayOneShot(hitSounds[sound]);
				foreach(ContactPoint pt in col.contacts)
				{
					Instantiate(hitParticle, pt.point, Quaternion.identity);
				}

				MissionsControl.Instance.OnEnemyHit(this, limb.name);

				if(ballScript != null)
				{
					// A flaming ball zeroes life but the branches below still run, so life may go
					// negative; the lethal check uses <= 0.
					if(ballScript.flaming)
					{
						life = 0;
					}
					// Upgraded balls on non-treasure enemies count a hit and play the cannon's
					// on-hit particle. Every id except "triple" and "military" kills outright;
					// those two deduct like a normal hit.
					if(ballScript.Upgraded && GetComponent<TreasureEnemy>()==null)
					{
						GameControl.instance.Hits += 1;
						if(bodyPart == BodyPartEnum.HEAD)
							GameControl.instance.Headshots += 1;
						String particlePath = CannonScript.cannonInfoDb.items[ballScript.UpgradedCannonId].upgradedOnHitParticle;
						if(particlePath != null)
						{
							GameObject particleObj = (GameObject)Instantiate(Resources.Load(particlePath));
							ParticleSystem particles = particleObj.GetComponent<ParticleSystem>();
							
							particles.transform.position = gameObject.transform.position + Vector3.up*1.5f;
							particles.Play();
							Destroy(particles.gameObject, 10);
						}

						if(ballScript.UpgradedCannonId != "triple" && ballScript.UpgradedCannonId != "military")
							life = 0;
						else
						{
							life -= HowManyPointHaveToDeduct(limb);
							HudController.instance.blockCombo = true;
						}
                        // Flags set here stay on the enemy, so a non-lethal triple or military hit
                        // is the only way an enemy can survive carrying them. "military" also
                        // splits the ball into 5 on every hit.
                        switch(ballScript.UpgradedCannonId)
                        {
							case "circus":
								_disappearInsteadOfTurningIntoRagdoll = true;
								ballScript.Deactivate(false);
							break;

                            case "chrome":
                                _freezeUponDeath = true;
                                _specialRagdollMaterial = Resources.Load<Material>("default_set/Materials/ballMain");
							break;

							case "pixel":
								_transformIntoObjects = (GameObject)Resources.Load("pixel_set/pixel_cannonball", typeof(GameObject));
								_useTextureFromEnemyOnTransformedObjects = true;
							break;

							case "skull":
								_transformIntoObjects = (GameObject)Resources.Load("skull_set/bone_skull", typeof(GameObject));
							break;

							case "pink":
								_pinkEffect = true;
							break;
                            case "ballista":
                                _addFireParticlesToRunner = true;
							break;

            				case "gold":
								_goldEffectOnDeath = (UnityEngine.Random.Range(0f, 1f) < 0.2f);
								_freezeUponDeath = true;
								_specialRagdollMaterial = Resources.Load<Material>("gold_set/GoldBallMat");
							break;

							case "space":
								_spaceEffect = true;
							break;
							
							case "tesla":
								_electrifyOnDeath = true;
							break;
							
							case "steampunk":
								_steampunkEffect = true;
								ballScript.Deactivate(false);
							break;

                            case "stealth":
							    ballScript.Deactivate(false);
							break;

							case "hotrod":
								_addGreaseParticlesToRunner = true;
								_specialRagdollMaterial = Resources.Load<Material>("hotrod_set/GreaseCovering");
								ballScript.Deactivate(false);
							break;
							
							case "ice":
								_freezeUponDeath = true;
								_attachObject = (GameObject)Resources.Load("ice_set/IceBlock", typeof(GameObject));
							break;
							
							case "paintball":
								_paintColor = ballScript.GetComponent<PaintballCannonballScript>().Color;
								_specialRagdollMaterial = Resources.Load<Material>("paintball_set/PaintCovering");
								// The loaded material is cloned so setting the paint color affects
								// only this enemy, not the shared asset.
								_specialRagdollMaterial = (Material)Instantiate(_specialRagdollMaterial);
								_specialRagdollMaterial.SetColor("_EmisColor", _paintColor);
								_addPaintParticlesToRunner = true;
							break;

							case "military":
								ballScript.Split(5);
							break;
							case "halloween":
								_disappearInsteadOfTurningIntoRagdoll = true;
								ballScript.Deactivate(false);
							break;
                            }
					}
					else
					{
						life -= HowManyPointHaveToDeduct(limb);
						HudController.instance.blockCombo = true;
						GameControl.instance.Hits += 1;
						if(bodyPart == BodyPartEnum.HEAD)
							GameControl.instance.Headshots += 1;
					}
				}				
			
				SendMessage("MsgEnemyHurt", this, SendMessageOptions.DontRequireReceiver);
				
				// Lethal hit: the ball is told, the death particle spawns once, and die runs. The
				// limb is then pushed along each contact normal by the impact speed, after die,
				// once the ragdoll conversion has run.
				if (life <= 0)
				{
					col.gameObject.SendMessage("MsgEnemyKilled", this, SendMessageOptions.DontRequireReceiver);
					
					if(!alreadyShowSfx)
					{
						alreadyShowSfx = true;
						Instantiate(sfxParticle, transform.position + Vector3.up * 3, Quaternion.Euler(new Vector3(90,180,0)));
					}
					HudController.instance.blockCombo = true;
					die();
					foreach(ContactPoint pt in col.contacts)
					{
						limb.rigidbody.AddForceAtPosition(pt.normal * col.relativeVelocity.magnitude, pt.point, ForceMode.VelocityChange);
					}
				}
			}
		}

		col.gameObject.SendMessage("MsgHitEnemy", this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Destroys both the root bone and the enemy because after enableRagdoll the enemy is the root
	/// bone's child, while before it the root bone sits under the enemy.
	/// </summary>
	public void disappear(bool smoke=true)
	{
		if(smoke)
			Instantiate(smokeParticle, transform.position+transform.up*1.8f, Quaternion.identity);

		if(healthBarFundo != null)
		{
			Destroy (healthBarFundo);
			Destroy (healthBar);
		}
		Destroy(rootBone);
		Destroy(gameObject);
	}
}
