using UnityEngine;

public class KomodoScript : MonoBehaviour {
	public GameObject explosionEffect;
	public float hitRadius;
	public float explosionForce;
	public float upwardsForceMultiplier;
	public GameObject smokeEffect;

	public AudioClip hitSound;

	private bool alreadyExploded;

	/// <summary>
	/// A blast kills at most this many enemies, the first found in range.
	/// </summary>
	private static int MAX_NUM_TARGETS = 3;
	
	void Start() {
		Instantiate( smokeEffect, transform.position, Quaternion.identity );
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( PauseControl.instance.gamePaused )
		{
			return;
		}
		
		//if the bomb is close to the ground, explode it
		if ( transform.position.y < 4.5f) {
			Explode();
		}
	}	

	void OnCollisionEnter( Collision col ) {		
		Explode();	
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, hitRadius);
	}
	
	void Explode() {
		// Update and collision can both fire in one frame; the flag keeps the blast to a single
		// run.
		if ( alreadyExploded )
			return;
		alreadyExploded = true;
		GameControl.instance.fade = true;

		AudioSource.PlayClipAtPoint( hitSound, transform.position );
		
		GameObject[] targets = new GameObject[ MAX_NUM_TARGETS ];
		int numTargets = 0;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("alive_enemy");
		
		//call die on enemies in range, add force
		foreach ( GameObject enemy in enemies ) {
			float sqrMagnitude = ( enemy.transform.position - transform.position ).sqrMagnitude;
			
			// Compares squared distances to avoid a square root; the radius is squared to match.
			if ( sqrMagnitude < hitRadius * hitRadius ) {
				targets[numTargets] = enemy;
					
				numTargets++;
				if ( numTargets == MAX_NUM_TARGETS ) {
					break;
				}
			}			
		}

		GameObject explosion = (GameObject)Instantiate( explosionEffect, transform.position, Quaternion.identity );
		explosion.transform.eulerAngles = new Vector3 ( -20, 0, 0 );

		for (int i = 0; i < numTargets; i++) {
			GameObject target = targets[i];
			
			//draw a line to all the targets -- debug
			Debug.DrawLine( transform.position, target.transform.position, Color.red, 4.0f );
			
			//do the actual damage
			Vector3 toTarget = target.transform.position - transform.position;
			float upwards = 0;
			
			EnemyBase enemyComponent = target.GetComponent<EnemyBase>();
			
			// Enemies are killed first, then pushed, so the impulse acts on the root bone.
			enemyComponent.die();
			
			//if the target is above the bomb, add some upwards force
			if ( toTarget.y > 0 ) {
				// Only targets above the bomb get the extra lift; upwards stays 0 otherwise.
				upwards = explosionForce * upwardsForceMultiplier;
			}
			
			//add explosionforce component
			enemyComponent.rootBone.rigidbody.AddExplosionForce( explosionForce, transform.position, hitRadius, upwards, ForceMode.Impulse );
		}

		Destroy( gameObject );
	}
}
