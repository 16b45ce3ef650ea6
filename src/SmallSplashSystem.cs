/*
 * The latest Awake becomes instance; EmitSplash moves and rotates the emitter to the given pose,
 * then emits particles.
 */
using UnityEngine;

public class SmallSplashSystem : MonoBehaviour {
	public static SmallSplashSystem instance = null;
	
	void Awake () {
		instance = this;
	}

	public void EmitSplash(Vector3 pos, Quaternion rot){
		
		transform.position = pos;
		transform.rotation = rot;
		
		particleEmitter.Emit ();
	}
}
