using UnityEngine;

public class Balloons : MonoBehaviour {
	public void OnCollisionEnter(Collision collision) {
		Transform obj = transform;
		BalloonsEnemy script = null;
		// Walks up the parents to find the BalloonsEnemy that owns these balloons; a hit without
		// one does nothing.
		for(; obj != null; obj=obj.parent) {
			script = obj.gameObject.GetComponent<BalloonsEnemy>();
			if(script != null) {
				break;
			}
		}
		
		if(script != null) {
			script.OnBalloonsHit();
		}
	}
}
