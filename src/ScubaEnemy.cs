/*
 * Patrols a scuba enemy left and right across the width of the WaterEnemySpawn area. It starts at
 * a random point in a random direction and throws a bomb every bombInterval seconds while it is
 * alive.
 */
using UnityEngine;
using System.Collections;

public class ScubaEnemy : EnemyBase {
	private EnemySpawnArea spawner;
	private float direction;
	
	const float MAX_SPEED = 1.0f;
	const float ACCELERATION = 10.0f;
    public float bombInterval = 7.5f;

	void Start () {
		base.Start ();
		spawner = GameObject.Find ("WaterEnemySpawn").GetComponent<EnemySpawnArea>();
		transform.position = spawner.GetRandomPoint();
		transform.localRotation = spawner.transform.localRotation;
		direction = Random.value >= 0.5f ? 1 : -1;
		StartCoroutine (throwBombsCoroutine ());
	}
	
	void FixedUpdate () {
		if (alive) {
			//Change moving direction in range
			float x = transform.position.x;
			// The direction flips only after x passes an edge, so the diver overshoots slightly
			// before turning back.
			if (direction < 0 && x < spawner.MinX()) direction = 1;
			if (direction > 0 && x > spawner.MaxX()) direction = -1;
			
			//Add force in wanted direction
			if (direction < 0) {
				// Force is added only while under MAX_SPEED, which caps horizontal speed near 1
				// without clamping the velocity.
				if (rigidbody.velocity.x > -MAX_SPEED) {
					rigidbody.AddForce(Vector3.right*-ACCELERATION);
				}
			}
			if (direction > 0) {
				if (rigidbody.velocity.x < MAX_SPEED) {
					rigidbody.AddForce(Vector3.right*ACCELERATION);
				}
			}
		}
	}

    IEnumerator throwBombsCoroutine()
    {
		// The first throw comes a full interval after spawning, and the loop stops once the diver
		// is dead.
		yield return StartCoroutine (Clk.WaitSeconds (bombInterval));
        while (alive)
        {
            animation.CrossFade("throw_action");
			animation.CrossFadeQueued("idle");
			yield return StartCoroutine (Clk.WaitSeconds (bombInterval));
        }
    }

}
