/*
 * Forwards cannonball hits on a ragdoll limb, tagged with its body part, to the enemy on the
 * nearest ancestor that carries EnemyBase.
 */
using UnityEngine;

public class RagdollLimbHitRegister : MonoBehaviour {
	
	public BodyPartEnum bodyPart;
	private EnemyBase enemy;

	public void Awake () {
		EnemyBase topmostEnemy = null;
		Transform t = transform;
		// The search starts at the parent and never looks at this object itself; it stops at the
		// first match, and logs an error if it runs out of parents.
		while (topmostEnemy == null && t != null) {
			t = t.parent;
			topmostEnemy = t != null ? t.GetComponent<EnemyBase> () : null;
		}
		if (t == null)
			Debug.LogError ("No 'Enemy' parent found for ragdoll.");
		enemy = topmostEnemy;
	}
	
	public void OnCollisionEnter(Collision col) {
		if (col.transform.tag.Equals("cannonball")) {
			enemy.bodyPartHit(col, bodyPart, transform);
		}
	}
}
