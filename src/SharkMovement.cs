/*
 * Swims a shark along a random path from the SharkPaths object. At every even-numbered waypoint it
 * stops for three seconds and plays the Bite animation. time is zero whenever no pause is running.
 * Cannonballs that enter its trigger report a hit to MissionsControl.
 */
using UnityEngine;

public class SharkMovement : MonoBehaviour {
	
	PathContainer.EnemyPath _path;
	PathContainer PathCtn;
	

	int _pathIndex;
	float time;
	bool wait;
	Animator animator;
	
	// Use this for initialization
	void Start () {
		GameObject pathCtnObj = GameObject.Find ("SharkPaths");
		PathCtn = pathCtnObj.GetComponent<PathContainer>();
		_path = PathCtn.Paths[Random.Range(0, PathCtn.Paths.Length)];
		_pathIndex = 0;
		
		time = 0;
		wait = false;
		transform.position = _path.Get (_pathIndex);
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<Rigidbody>().isKinematic)
			return;
		
		Vector3 posTarget = _path.Get (_pathIndex + 1);
		Vector3 velocity = (posTarget - transform.position).normalized * 5.0f;

		GetComponent<Rigidbody>().velocity = velocity;
		
		if ((transform.position - posTarget).magnitude < 1.5f) {
			if ((_pathIndex+1) % 2 == 0 && time == 0) {
				time = Time.time;
				wait = true;
				animator.SetBool("Bite", true);
			}

			// Bite is cleared only when the pause ends, and the same frame then advances the
			// index.
			if (Time.time - time > 3.0f && wait) {
				wait = false;
				time = 0;
				animator.SetBool("Bite", false);
			}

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
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("cannonball")) {
			MissionsControl.Instance.OnSharkHit();
		}
	}
}
