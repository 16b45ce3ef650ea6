/*
 * Each frame gives the shared wave material two wrapping scroll phases and a sine sway, all
 * computed from elapsed time.
 */
using UnityEngine;

public class WavesUpdateShaderTimes : MonoBehaviour {
	
	private Material mat;
	public float scaleA = 0.1f;
	public float scaleB = 0.13f;
	public float sinPrescale = 0.5f;
	public float sinScale = 0.4f;
	
	void Awake() {
		mat = renderer.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		float toffset = Time.time;
		// The modulo keeps the phase below 1: at 12 seconds with scaleA 0.1, a is 0.2.
		float a = toffset * scaleA % 1f;
		float b = toffset * scaleB % 1f;
		float sinoffset = Mathf.Sin(toffset*sinPrescale) * sinScale;
		mat.SetVector("myTime", new Vector3(a,b,sinoffset));
	}
}
