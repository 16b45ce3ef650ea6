/*
 * When something collides with this object, it walks up its parent chain to the nearest
 * BalloonsEnemy and reports the hit to it.
 */
using UnityEngine;

public class Balloons : MonoBehaviour {
	public void OnCollisionEnter(Collision collision) {
		Transform ancestor = transform;
		BalloonsEnemy script = null;
		for(; ancestor != null; ancestor=ancestor.parent) {
			script = ancestor.gameObject.GetComponent<BalloonsEnemy>();
			if(script != null) {
				break;
			}
		}
		
		if(script != null) {
			script.OnBalloonsHit();
		}
	}
}
