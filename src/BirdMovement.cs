/*
 * Moves the object along the first path of its PathContainer through its Rigidbody, rocking it on
 * X and Z as it goes. Each frame it aims the velocity at the next waypoint and moves on once it
 * arrives. The animator's State shows whether the next leg climbs or descends.
 */
using UnityEngine;

public class BirdMovement : MonoBehaviour {
	public Animator animator;

	public PathContainer PathCtn;
	PathContainer.EnemyPath _path;
	int _pathIndex;
	
	float rotX = 0.0f;
	float rotXmax = 5.0f;
	float rotXmin = -5.0f;
	float rotZ = 0.0f;
	float rotZmax = 5.0f;
	float rotZmin = -5.0f;
	int speed = 10;
	int direction = 1;

	// Use this for initialization
	void Start () {
		_path = PathCtn.Paths[0];
		_pathIndex = 0;
		
		transform.position = _path.Get (_pathIndex);
		animator.SetInteger("State", 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<Rigidbody>().isKinematic) return;
		
		transform.localEulerAngles = new Vector3 (rotX, transform.localEulerAngles.y, rotZ);
		// rotX and rotZ share one direction, so both swing together.
		rotX += Time.deltaTime * direction * speed;
		if (rotX > rotXmax) {
			rotX = rotXmax;
			direction = -1;
		} else if (rotX < rotXmin) {
			rotX = rotXmin;
			direction = 1;
		}

		// Because direction may have just flipped above, rotZ reverses in the same frame that rotX
		// hits its limit.
		rotZ += Time.deltaTime * direction * speed;
		if (rotZ > rotZmax) {
			rotZ = rotZmax;
			direction = -1;
		} else if (rotZ < rotZmin) {
			rotZ = rotZmin;
			direction = 1;
		}


		Vector3 posTarget = _path.Get (_pathIndex + 1);
		Vector3 velocity = (posTarget - transform.position).normalized * 5.0f;
		
		GetComponent<Rigidbody>().velocity = velocity;
		
		// Getting within 1.5 units of the target counts as arrival. Index 9 wraps to -1, so the
		// next target is Get(0), which gives a ten-point loop.
		if ((transform.position - posTarget).magnitude < 1.5f) {
			++_pathIndex;
			if (_pathIndex == 9) {			
				_pathIndex = -1;
			}

			Vector3 nextTarget = _path.Get (_pathIndex + 1);
			// State 0 means the next point is lower than the bird; otherwise it is 1.
			if (transform.position.y > nextTarget.y) {
				animator.SetInteger("State", 0);
			} else {
				animator.SetInteger("State", 1);
			}
		}
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(GetComponent<Rigidbody>().velocity), Time.deltaTime );
	}
}
