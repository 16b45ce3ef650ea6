/*
 * Spins the life icons named 1, 2 and 3 around the vertical axis at turnSpeed degrees per second,
 * but only while each icon is active.
 */
using UnityEngine;

public class LifeRotate : MonoBehaviour {
	
	Transform[] lifes = new Transform[3];
	public float turnSpeed = 50f;
	
	void Start () {
		lifes[0] = transform.FindChild("1");
		lifes[1] = transform.FindChild("2");
		lifes[2] = transform.FindChild("3");
	}
	
	void Update () {
		if(lifes[0].gameObject.activeSelf){
			lifes[0].Rotate(Vector3.up, turnSpeed * Time.deltaTime);
		}
		if(lifes[1].gameObject.activeSelf){
			lifes[1].Rotate(Vector3.up, turnSpeed * Time.deltaTime);
		}
		if(lifes[2].gameObject.activeSelf){
			lifes[2].Rotate(Vector3.up, turnSpeed * Time.deltaTime);
		}
	}
}
