using UnityEngine;

/// <summary>
/// Forces the object back onto layer 23 every frame if anything changes it.
/// </summary>
public class MaintainLayer : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (gameObject.layer != 23) {
			gameObject.layer = 23;
		}
	}
}
