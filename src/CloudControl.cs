/*
 * Cloud orbits its object slowly around the world origin at a random radius and elevation, always
 * facing the centre. CloudControl spawns NumberOfClouds copies under a new 'clouds' object,
 * cycling through the prefabs.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	float _height, _distance, _speed;
	float _startTime;
	float _startingAngle;
	// Use this for initialization
	void Start () {
		_startingAngle = Random.Range (-Mathf.PI, Mathf.PI);
		_height = Random.Range(0.1f, 1.5f);
		// The integer overload is used, so the radius is a whole number from 200 to 219. Speed
		// falls with its square: 1000/200² gives 0.025 radians per second.
		_distance = Random.Range(200, 220);
		_speed = 1000 / (_distance * _distance);
		
		_startTime = Time.time;
		
		
		float scale = Random.Range(0.8f, 2.0f);
		transform.localScale *= scale;
	}
	
	// Update is called once per frame
	void Update () {
		float currentAngle = _startingAngle + (Time.time - _startTime) * _speed;
		currentAngle %= Mathf.PI;
				
		float x = -Mathf.Cos(currentAngle);
		float y = _height;
		float z =  Mathf.Sin (currentAngle);
		
		
		// Normalising turns _height into a slope: a _height of 1 puts the cloud at 45° elevation.
		Vector3 pos = new Vector3(x,y,z).normalized;
		pos *= _distance;
		transform.position = pos;
		
		transform.LookAt(Vector3.zero);
	}
}
public class CloudControl : MonoBehaviour {
	public GameObject[] CloudPrefabs;
	public int NumberOfClouds;
	
	// Use this for initialization
	void Start () {
	
		
		GameObject cloudCtn = new GameObject("clouds");
		
		for (int i = 0; i < NumberOfClouds; i++) {
			GameObject cloud = (GameObject) Object.Instantiate(CloudPrefabs[i % CloudPrefabs.Length]);
			cloud.transform.parent = cloudCtn.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
