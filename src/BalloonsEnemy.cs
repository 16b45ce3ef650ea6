/*
 * An enemy carried by balloons that, on each unpaused physics step, picks the live, non-victorious
 * enemy furthest along x below height 19 and steers toward a point derived from it. When no enemy
 * qualifies, it steers toward a fallback point near its spawn line instead. Movement sets the
 * rigidbody velocity from SmoothDamp and turns the body, at a capped rate, to face left or right.
 * It dies when its balloons are hit, and on its own death it detaches the balloons so physics
 * moves them separately.
 */
using UnityEngine;

public class BalloonsEnemy : EnemyBase {
	public GameObject balloons;		//balloons gameobject
	private float direction;		//1 === right; -1 === left;
	private EnemyScript trackedEnemy;//enemy that the balloon is tracking
	
	//balloon movement
	private const float MAX_SPEED = 6.0f;
	private const float MAX_ROT_SPEED = 120.0f;
	private const float ACCELERATION = 0.5f;	//half second to top speed...
	
	
	private Vector3 spawnPosition;
	
	
	private void Start() {
		base.Start();
		
		// The fallback x is fixed at 10, and only y and z from the placed position are kept.
		spawnPosition = new Vector3(10, transform.position.y, transform.position.z);
		
		//spawn balloon outside of the field
		transform.position = new Vector3(-25, 12, -5);
		transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
	}
	
	private void FixedUpdate() {
		if(PauseControl.instance.gamePaused) return;
		
		// Retarget whenever there is no target or the target has died or won; trackNewEnemy may
		// still leave it null.
		if(trackedEnemy == null || !trackedEnemy.alive || trackedEnemy.victory) {
			trackNewEnemy();
		}
		
		Transform thisTransform = transform;
		Vector3 position;
		float directionX;

		if(trackedEnemy != null) {
			Transform enemyTransform = trackedEnemy.transform;
			position = enemyTransform.position;
		} else {
			// With no target, x becomes 10 * 0.75 = 7.5, and the steps below turn it into 7.5 *
			// 0.85 - 0.75 = 5.625.
			position = spawnPosition;
			position.x *= 0.75f;
		}
		
		// Example: an enemy at x = 20 gives 17, which is capped to 10 and then becomes 9.25; the
		// point also sits 1 unit below the enemy.
		position.x *= 0.85f;
		if(position.x > 10) position.x = 10;
		position.x -= 0.75f;
		position.y -= 1;
		
		// The target z stays 2 units ahead of the current z while z is under 8, so the enemy keeps
		// advancing until it reaches 8 and then holds.
		if(thisTransform.position.z < 8.0f) {
			position.z = thisTransform.position.z + 2;
		} else {
			position.z = thisTransform.position.z;
		}
		
		//move towards the enemy that it is tracking
		directionX = Mathf.Sign(position.x - thisTransform.position.x);
		Vector3 velocity = rigidbody.velocity;
		// The position SmoothDamp returns is discarded; only the updated velocity, capped at
		// MAX_SPEED, is written back, so the rigidbody does the moving.
		Vector3.SmoothDamp(thisTransform.position, position, ref velocity, ACCELERATION, MAX_SPEED, Time.fixedDeltaTime);
		rigidbody.velocity = velocity;
		

		// Faces +90 or -90 degrees on y by the sign of the horizontal gap, turning at most
		// MAX_ROT_SPEED degrees per second.
		Quaternion rotation = Quaternion.Euler(0.0f, 90.0f * directionX, 0.0f);
		rigidbody.MoveRotation(Quaternion.RotateTowards(thisTransform.localRotation, rotation, MAX_ROT_SPEED * Time.fixedDeltaTime));
	}
	
	private void trackNewEnemy() {
		trackedEnemy = null;

		GameObject[] alive_enemies = GameObject.FindGameObjectsWithTag("alive_enemy");

		GameObject alive_target = null;
		float max_x = float.NegativeInfinity;
		foreach(GameObject enemyObj in alive_enemies) {
			EnemyScript script = enemyObj.GetComponent<EnemyScript>();
			if(script == null || !script.alive || script.victory) {
				continue;
			}

			//height 19 is what it takes for the balloons to clear the entire stage
			if(enemyObj.transform.position.y > 19.0f) {
				//ignore this enemy
				continue;
			}

			// Keeps the qualifying enemy with the largest x; on ties the first one found wins.
			if(enemyObj.transform.position.x > max_x) {
				alive_target = enemyObj;
				max_x = enemyObj.transform.position.x;
			}
		}

		if(alive_target != null) {
			trackedEnemy = alive_target.GetComponent<EnemyScript>();
		} else {
			trackedEnemy = null;
		}
	}
	
	private void MsgEnemyDie(EnemyBase enemy) {
		// Unparenting the balloons and making them non-kinematic lets physics move them apart from
		// the dying enemy.
		balloons.transform.parent = null;
		balloons.rigidbody.isKinematic = false;
	}

	public void OnBalloonsHit() {
		die();
	}
}
