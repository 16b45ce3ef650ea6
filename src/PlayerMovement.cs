/*
 * Each frame sets the rigidbody's velocity from the two input axes, turned to match the object's
 * facing and scaled by speed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public float speed;
	public float jumpSpeed;
	public bool canMove;
	private Rigidbody r;
	private Vector3 moveDirection;

	void Start () {
		moveDirection = Vector3.zero;
		canMove = true;
		r = transform.rigidbody;
	}
	
	void Update () {
		Vector3 motion = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		motion = transform.TransformDirection(motion);
		motion *= speed;
		// Keeps the current vertical speed and adds one frame of gravity, because the velocity
		// assignment below replaces all three components.
		moveDirection.y = r.velocity.y + Physics.gravity.y * Time.deltaTime;
		
		if(canMove)
		r.velocity = motion+moveDirection;
	}
}
