/*
 * A homing projectile that keeps choosing a target among live, non-victorious enemies, marks it
 * with a crosshair and flies at it under physics. It explodes once it comes within explodeDist of
 * the target. The target with the smallest x wins, but parachute, scuba and balloon enemies are
 * pushed behind the rest by large offsets. The AcquireTarget coroutine handles selection and,
 * every half second, the distance check, while FixedUpdate steers and thrusts. The explosion kills
 * the target, applies an impulse to its root bone, and destroys the chicken along with its
 * crosshair.
 */
using UnityEngine;
using System.Collections;

public class ChickenScript : MonoBehaviour {
	private GameObject target;
	private GameObject crosshair; //instace of crosshairPrefab
	
	public GameObject crosshairPrefab;
	public GameObject cloudEffect;
	public GameObject boomEffect;
	
	public float acceleration;
	public float turningRate;
	public float minimumTurning;
	public float dampening;
	public float engageDelay; //seconds
	public float explodeDist;
	public float explosionForce;

	public float upwardsForceMultiplier;
	
	private bool snapRotation;
	
	public AudioClip spawnSound;
	public AudioClip squadSpawnSound;
	public AudioClip hitSound;
	public AudioClip lockOnSound;
	
	public Material regularMaterial;
	public Material squadMaterial;

	private bool _squad;

	public bool Squad {
		get { 
			return _squad;
		}
		set {
			_squad = value;
			// Start reads Squad to pick the spawn effect and sound, so only a value set before
			// Start affects them.
			gameObject.renderer.material = _squad ? squadMaterial : regularMaterial;
		}
	}
	
	public void Start() {
		StartCoroutine(AcquireTarget());

		if(Squad) {
			Instantiate(cloudEffect, transform.position, Quaternion.identity);
			
			GetComponent<AudioSource>().PlayOneShot(squadSpawnSound);
		} else {
			GetComponent<AudioSource>().PlayOneShot(spawnSound);
		}
	}
	
	private void FixedUpdate() {
		if(PauseControl.instance.gamePaused) {
			return;
		}

		if(target != null) {
			Vector3 direction = (target.transform.position - transform.position).normalized;
			float enemyAlignment = Vector3.Dot(transform.forward, direction);
			
			snapRotation = true;
			
			Quaternion directionQuaternion = Quaternion.LookRotation(direction);
			
			if(snapRotation) {
				transform.rotation = directionQuaternion;
			} else {
				float turnFactor = Mathf.Max(1.0f - Mathf.Clamp01(enemyAlignment), minimumTurning);
				Quaternion newRotation = Quaternion.RotateTowards(transform.rotation, directionQuaternion, Time.deltaTime * turningRate * turnFactor);
				transform.rotation = newRotation;
			}

			// Thrust is full only when nearly facing the target: alignment 0.85 or more gives 1,
			// 0.825 gives 0.5, and 0.8 or less gives 0.
			float forwardFactor = Mathf.Clamp01((enemyAlignment - 0.8f) * 20.0f);
			
			// This is the velocity component sideways to the target direction, negated; adding it
			// scaled by dampening cancels that share of drift each step.
			Vector3 reactiveForce = Vector3.Project(rigidbody.velocity, direction) - rigidbody.velocity;
			
			rigidbody.AddRelativeForce(Vector3.forward * (acceleration * forwardFactor), ForceMode.Acceleration);
			rigidbody.AddForce(reactiveForce * dampening, ForceMode.VelocityChange);
		}
	}

	bool checkValidTarget(EnemyBase enemy_script) {
		// Valid only for a live EnemyScript that has not won; any other EnemyBase kind is
		// rejected.
		if(enemy_script == null || !enemy_script.alive) {
			return false;
		}

		EnemyScript script = enemy_script as EnemyScript;
		if(script == null || script.victory) {
			return false;
		}

		return true;
	}
	
	IEnumerator AcquireTarget() {
		while (true) {
			EnemyBase enemy_script = null;
			if(target != null) {
				enemy_script = target.GetComponent<EnemyBase>();
			}

			if(!checkValidTarget(enemy_script)) {

				//find new target
				yield return StartCoroutine( Clk.WaitSeconds(engageDelay - 0.5f) );
				GameObject target_loc = null;

				GameObject[] enemies = GameObject.FindGameObjectsWithTag("alive_enemy");
				float min_dist = float.PositiveInfinity;
				foreach(GameObject enemy in enemies) {
					// The score is x plus a type penalty: a balloon enemy at x = 5 scores 3005 and
					// loses to any plain enemy below that.
					float dist = enemy.transform.position.x;
					
					if(enemy.GetComponent<ParachuteEnemy>() != null) dist += 1000.0f;
					if(enemy.GetComponent<ScubaEnemy>() != null) dist += 2000.0f;
					if(enemy.GetComponent<BalloonsEnemy>() != null) dist += 3000.0f;

					enemy_script = enemy.GetComponent<EnemyBase>();
					if(dist < min_dist && checkValidTarget(enemy_script)) {
						target_loc = enemy;
						min_dist = dist;
					}
				}


				if(target_loc != null) {
					if(crosshair == null) {
						// A single crosshair is created once and moved from target to target.
						crosshair = Instantiate(crosshairPrefab) as GameObject;
					}
					crosshair.transform.parent = target_loc.transform;
					crosshair.transform.localPosition = Vector3.zero;
					AudioSource.PlayClipAtPoint(lockOnSound, transform.position);
					target = target_loc;
					snapRotation = false;
				} else {
					// With no valid enemy the crosshair is removed, and the search repeats after
					// the next delay.
					Destroy(crosshair);
				}
				
			} else {
				//check for distance
				float sqrDist = (transform.position - target.transform.position).sqrMagnitude;
				// Compares squared distances: with explodeDist 2, the explosion triggers below a
				// squared distance of 4.
				if(sqrDist < explodeDist * explodeDist) {
					MsgHitEnemy(enemy_script);
				}
				
				yield return StartCoroutine( Clk.WaitSeconds(0.5f) );
			}
			
		}
	}
	
	void Explode() {
		AudioSource.PlayClipAtPoint(hitSound, transform.position);
		Instantiate(boomEffect, transform.position, Quaternion.identity);
		Debug.DrawLine(this.transform.position, target.transform.position, Color.red, 4.0f);
		
		Vector3 explosionDirection = target.transform.position - transform.position;
		EnemyBase targetEnemy = target.GetComponent<EnemyBase>();
		targetEnemy.die();
		
		
		float upwardsModifier = 0.0f;
		// Upward lift is added only when the target is above the chicken.
		if(explosionDirection.y > 0.0f) {
			upwardsModifier = explosionForce * upwardsForceMultiplier;
		}
		
		// The impulse goes to the target's root bone after die(), with explodeDist as the radius.
		targetEnemy.rootBone.rigidbody.AddExplosionForce(explosionForce, transform.position, explodeDist, upwardsModifier, ForceMode.Impulse);
	}
	
	void MsgHitEnemy(EnemyBase enemy) {
		target = enemy.gameObject;
		
		Explode();
		
		// Children are detached so they are not destroyed together with the chicken.
		transform.DetachChildren();
		Destroy(gameObject);
	}

	void OnDestroy() {
		// The crosshair is parented to the target, not the chicken, so it has to be destroyed
		// here.
		Destroy(crosshair);
		crosshair = null;
	}
}
