/*
 * Each frame turns the object to face the camera taken from GameControl. It then resets each
 * locked Euler axis to its starting local value, so turning can be limited to one axis.
 */
using UnityEngine;

public class LookToCamera : MonoBehaviour {

	private Camera targetCam;
	public bool lockX = false;
	public bool lockY = false;
	public bool lockZ = false;
	private Vector3 _initialRotation;
	
	// Use this for initialization
	void Start () {
		targetCam = GameControl.instance.OVRCamera;
		// Locked axes keep these local angles from Start.
		_initialRotation = transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.LookRotation(targetCam.transform.position - transform.position);
		Vector3 ang = transform.localEulerAngles;
		
		if (lockX) {
			ang.x = _initialRotation.x;
		}
		if (lockY) {
			ang.y = _initialRotation.y;
		}
		if (lockZ) {
			ang.z = _initialRotation.z;
		}
		transform.localEulerAngles = ang;
	}
}
