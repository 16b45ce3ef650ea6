/*
 * A trigger entry by any collider whose tag lacks "bird" calls zeraCombo.
 */
using UnityEngine;

public class ZeraCombo : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (!(other.tag.Contains("bird"))) {
			HudController.instance.zeraCombo();
		}
	}
}
