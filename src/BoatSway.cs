/*
 * Sways an object around the world position it has at Start. Each of the three axes and the roll
 * follow their own sine wave, with a random start phase and a random rate between minRate and
 * maxRate. FixedUpdate advances the phases and rewrites position and rotation every physics step,
 * so it overrides any other movement of this transform.
 */
using UnityEngine;

public class BoatSway : MonoBehaviour 
{
	public Vector3 translateRange = new Vector3(0.1f, 0.1f, 0.1f);
	public float rotateRange = 2.0f;
	public float yRotation = 0.0f;
	public float minRate = 0.1f;
	public float maxRate = 1.0f;

	private Vector3 translatePhase;
	private float rotatePhase;
	
	private Vector3 translateRate;
	private float rotateRate;
	
	private Vector3 initialPosition;

	void Start()
	{
		this.initialPosition = this.transform.position;
		
		this.translatePhase = new Vector3(
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI),
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI),
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI));
		
		this.rotatePhase = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
		
		// A rate is in radians per second, so the period is 2π/rate: a rate of 0.1 gives about 63
		// s, and 1.0 gives about 6.3 s.
		this.translateRate = new Vector3(
			UnityEngine.Random.Range(minRate, maxRate),
			UnityEngine.Random.Range(minRate, maxRate),
			UnityEngine.Random.Range(minRate, maxRate));

		this.rotateRate = UnityEngine.Random.Range(minRate, maxRate);
	}
	void FixedUpdate()
	{
		this.translatePhase.x += Time.fixedDeltaTime * this.translateRate.x;
		this.translatePhase.y += Time.fixedDeltaTime * this.translateRate.y;
		this.translatePhase.z += Time.fixedDeltaTime * this.translateRate.z;
		this.rotatePhase += Time.fixedDeltaTime * this.rotateRate;
		
		var translation = new Vector3(
			Mathf.Sin( this.translatePhase.x),
			Mathf.Sin( this.translatePhase.y),
			Mathf.Sin( this.translatePhase.z));
		translation.Scale(this.translateRange);
		
		var rotation = Mathf.Sin( this.rotatePhase) * this.rotateRange;
		
		this.transform.position = this.initialPosition + translation;
		// Pitch stays at 0 and yaw at yRotation. Only the roll around z sways, within ±rotateRange
		// degrees.
		this.transform.localEulerAngles = new Vector3(0.0f, this.yRotation, rotation);
	}
}
