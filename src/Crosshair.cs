using UnityEngine;

/// <summary>
/// Places this object dist units along t's forward direction every frame.
/// </summary>
public class Crosshair : MonoBehaviour {
	/*
	 * On Update: Drawn at the middle of the screen on a circle with radius dist,
	 * always in the direction the player is facing.
	 */
	public Transform t;
	public float dist;
	Transform deltat;

	 // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (t.position);
		transform.position = t.forward * dist + t.transform.position;
	}
}
