/*
 * Spawns a bomb at an attach point and records it as the enemy's held object. Later the bomb is
 * either thrown toward the cannon as a free physics body, or dropped and destroyed three seconds
 * later. Animation events or the Manually* wrappers drive these calls; release and fall do nothing
 * until actionCreateBomb has made a bomb.
 */
using UnityEngine;
using System.Collections;

public class BombThrower : MonoBehaviour {
	public GameObject bombPrefab;
	public Transform attachPoint;
	public float launchForce;
	
	private EnemyBase enemy;
	private GameObject instancedBomb = null;
	public AudioSource SoundEmitter;
	public AudioClip ThrowSound;
	
	private void Awake() {
		// Awake overwrites any inspector value of launchForce with 40.
		launchForce = 40.0f;
		enemy = GetComponent<EnemyBase>();
	}

	private void actionCreateBomb() {
		instancedBomb = Instantiate(bombPrefab) as GameObject;
		
		Transform bombTransform = instancedBomb.transform;
		// Parenting with an identity local transform keeps the bomb on the attach point until it
		// is released.
		bombTransform.parent = attachPoint;
		bombTransform.localPosition = Vector3.zero;
		bombTransform.localScale = Vector3.one;
		bombTransform.localRotation = Quaternion.identity;

		if(enemy != null) {
			enemy.heldObject = instancedBomb;
		}

		SoundEmitter.PlayOneShot(ThrowSound);
	}
	
	//called by animation action
	private void actionReleaseBomb() {
		if(instancedBomb == null) {
			return;
		}
		
		// Moving the bomb to this object's parent stops it from following the attach point.
		instancedBomb.transform.parent = transform.parent;
		instancedBomb.rigidbody.isKinematic = false;
		instancedBomb.rigidbody.AddTorque(Random.insideUnitSphere * 200.0f);
		
		if(enemy != null) {
			enemy.heldObject = null;
		}
		
		GameObject cannon = GameControl.instance.cannon.gameObject;
		
		// The vector is not normalized, so the throw force grows with distance to the cannon;
		// adding 8 to y lifts the throw into an arc.
		Vector3 launchDirection = cannon.transform.position - transform.position;
		launchDirection.y += 8.0f;
		instancedBomb.rigidbody.AddForce(launchDirection * launchForce);
	}
	
	public void ManuallyCreateBomb() {
		actionCreateBomb();
	}
	
	public void ManuallyReleaseBomb() {
		actionReleaseBomb();
	}
	
	//makes the bomb fall to the ground. called by animation action
	public void ManuallyFall() {
		if(instancedBomb == null) {
			return;
		}
		
		instancedBomb.rigidbody.isKinematic = false;
		
		StartCoroutine(DestroyCrt());
	}

	private IEnumerator DestroyCrt() {
		// Captures the current bomb, so a newer bomb created during the wait is neither destroyed
		// nor cleared.
		GameObject bomb = instancedBomb;
		yield return StartCoroutine( Clk.WaitSeconds(3.0f) );
		Destroy(bomb);
		if(instancedBomb == bomb) {
			instancedBomb = null;
		}
	}
}
