/*
 * Each physics step adds random sway torque about the forward and left axes and a steady spin
 * about up, so the body wobbles while turning.
 */
using UnityEngine;


public class Parachute : MonoBehaviour {
	public float spinSpeed;
	public float swayAmount;
	
	public void FixedUpdate() {
		rigidbody.AddTorque( Vector3.forward * Random.Range(-swayAmount, swayAmount ) );
		rigidbody.AddTorque( Vector3.left * Random.Range(-swayAmount, swayAmount ) );
		rigidbody.AddTorque( Vector3.up * spinSpeed , ForceMode.VelocityChange );
	}
}
