/*
 * Any collision with this ship kills the ScubaEnemy on its parent, if there is one.
 */
using UnityEngine;

public class SinkableShip : MonoBehaviour {
	
	public void OnCollisionEnter (Collision collision) {
        if (transform.parent == null)
            return;
		ScubaEnemy e = transform.parent.GetComponent<ScubaEnemy> ();
        if (e != null)
		    e.die ();
	}
}
