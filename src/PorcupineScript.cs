using UnityEngine;

public class PorcupineScript : MonoBehaviour {
	public GameObject spikesEffect;
	public float hitRadius;
	public float explosionForce;
	public float upwardsForceMultiplier;
	
	public float explodeAtZ;
	
	public AudioClip hitSound;
	
	private bool alreadyExploded;
	
	
	private static int MAX_NUM_TARGETS = 3;
	
	// Update is called once per frame
	void Update () {
		
		if ( PauseControl.instance.gamePaused )
		{
			return;
		}
		
		//if the bomb has travelled far enough, explode it
		if ( transform.position.z >= explodeAtZ) {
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
		// Update and collision can both fire; the flag keeps the blast to a single run.
		if ( alreadyExploded )
			return;
		alreadyExploded = true;

		AudioSource.PlayClipAtPoint( hitSound, transform.position );
		
		GameObject[] targets = new GameObject[ MAX_NUM_TARGETS ];
		int numTargets = 0;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("alive_enemy");
		
		//call die on enemies in range, add force
		foreach ( GameObject enemy in enemies ) {
			float sqrMagnitude = ( enemy.transform.position - transform.position ).sqrMagnitude;
			
			// Squared distance against squared radius avoids a square root.
			if ( sqrMagnitude < hitRadius * hitRadius ) {
				targets[numTargets] = enemy;
			
				numTargets++;
				if ( numTargets == MAX_NUM_TARGETS ) {
					break;
				}
			}			
		}

		Instantiate( spikesEffect, transform.position, Quaternion.identity );

		for (int i = 0; i < numTargets; i++) {
			GameObject target = targets[i];
			
			//draw a line to all the targets -- debug
			Debug.DrawLine( transform.position, target.transform.position, Color.red, 4.0f );
			
			//do the actual damage
			Vector3 toTarget = target.transform.position - transform.position;
			float upwards = 0;
			
			EnemyBase enemyComponent = target.GetComponent<EnemyBase>();
			
			enemyComponent.die();
			
			//if the target is above the bomb, add some upwards force
			if ( toTarget.y > 0 ) {
				upwards = explosionForce * upwardsForceMultiplier;
			}
			
			//add explosionforce component
			enemyComponent.rootBone.rigidbody.AddExplosionForce( explosionForce, transform.position, hitRadius, upwards, ForceMode.Impulse );
		}

		Destroy( gameObject );
	}
}
