/*
 * Drops an enemy by parachute from a random point in the ParachuteEnemySpawn area. When
 * EnemyScript sends MsgEnemyLanded, the coroutine cuts the parachute free as its own drifting
 * physics object, plays the landing animation at a tenth of the normal speed, and then restores
 * full speed. A hit in the air sets life to 0 and forces that landing sequence.
 */
using UnityEngine;
using System.Collections;

public class ParachuteEnemy : MonoBehaviour {
    public GameObject parachute;
	public GameObject parachuteRopes;
	
	private bool landed;
	
	void Start () {
	    EnemySpawnArea spawn = GameObject.Find ("ParachuteEnemySpawn").GetComponent<EnemySpawnArea>();
		transform.position = spawn.GetRandomPoint();
		animation.Play("parachute_air");
	}
	
	IEnumerator MsgEnemyLanded (EnemyScript enemy) {
        var anim = animation;

		// Removing the joint and constant force releases the body from the canopy so it moves
		// under the enemy's own physics.
		Destroy (GetComponent<FixedJoint> ());
		Destroy (GetComponent<ConstantForce> ());
		
		parachute.transform.parent = null;
		parachute.rigidbody.drag = 5.0f;
		parachute.rigidbody.mass = 1.0f;
		parachute.rigidbody.angularDrag = 2.0f;
		parachute.rigidbody.centerOfMass = new Vector3 (0.0f, 4.0f, 0.0f);
		parachute.AddComponent<Parachute> ();
		parachute.GetComponent<Parachute> ().spinSpeed = 0.01f;
		parachute.GetComponent<Parachute> ().swayAmount = 5f;
		if (parachuteRopes != null) {
			Destroy (parachuteRopes);
		}
		anim.CrossFade ("parachute_land", 0.1f);
		anim.CrossFadeQueued ("walk", 1.5f);

        enemy.speedMultiplier = 0.1f;

		// Waits frame by frame until the landing clip ends; only then does the queued walk start
		// at full speed.
		do {
			yield return StartCoroutine (Clk.WaitFrame ());
		} while (anim.IsPlaying ("parachute_land"));
				
		landed = true;
        enemy.speedMultiplier = 1.0f;
	}
	
	void MsgEnemyHurt (EnemyScript enemy) {
		if (landed == false) {
			enemy.life = 0;
			StartCoroutine (MsgEnemyLanded (enemy));
		}
	}
}
