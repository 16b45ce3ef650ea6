/*
 * Moves a boat along a random path from the scene object named BoatPaths, rocking it on X and Z.
 * Velocity points at the next waypoint at 5 units per second. At each even-numbered waypoint the
 * boat holds still for three seconds, then goes on. Kinematic bodies are not driven.
 */
using UnityEngine;

public class BoatMovement : MonoBehaviour {
	PathContainer.EnemyPath _path;
	PathContainer PathCtn;
	
	int _pathIndex;
	float time;
	bool wait;
	
	public float rotXmax = 5.0f;
	public float rotXmin = -5.0f;
	public float rotZmax = 5.0f;
	public float rotZmin = -5.0f;
	public int speed = 10;
	float rotX = 0.0f;
	float rotZ = 0.0f;
	int direction = 1;


	// Use this for initialization
	void Start () {
		GameObject pathCtnObj = GameObject.Find ("BoatPaths");
		PathCtn = pathCtnObj.GetComponent<PathContainer>();
		_path = PathCtn.Paths[Random.Range(0, PathCtn.Paths.Length)];
		_pathIndex = 0;
		
		time = 0;
		wait = false;
		transform.position = _path.Get (_pathIndex);
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<Rigidbody>().isKinematic)
			return;


		transform.localEulerAngles = new Vector3 (rotX, transform.localEulerAngles.y, rotZ);
		rotX += Time.deltaTime * direction * speed;
		if (rotX > rotXmax) {
			rotX = rotXmax;
			direction = -1;
		} else if (rotX < rotXmin) {
			rotX = rotXmin;
			direction = 1;
		}
		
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
		
		if ((transform.position - posTarget).magnitude < 1.5f) {
			// time doubles as a flag, where zero means no pause is running. For example, arriving
			// at point 2 (_pathIndex 1) starts a pause.
			if ((_pathIndex+1) % 2 == 0 && time == 0) {
				time = Time.time;
				wait = true;
			}
			
			if (Time.time - time > 3.0f && wait) {
				wait = false;
				time = 0;
			}
			
			// While the boat is paused, the early return also skips the heading update at the end.
			if (wait) {
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				return;
			}
			
			++_pathIndex;
			// Once the last point is reached the index becomes -1, so the next target is point 0.
			if (_pathIndex == _path.Points.Length - 1) {
				
				_pathIndex = -1;
			}
		}
		
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(GetComponent<Rigidbody>().velocity), Time.deltaTime );
	}
}
