/*
 * The latest Awake becomes instance; EmitWave moves the system, then emits five particles.
 */
using UnityEngine;

public class WavesSystem : MonoBehaviour {
	public static WavesSystem instance = null;
	
	void Awake () {
		instance = this;
	}

	public void EmitWave(Vector3 pos){
		
		transform.position = pos;
		particleSystem.Emit (5);
	}
}
