/*
 * On each enable, resets the object to a fixed start point and turns its Particle child on.
 * FixedUpdate then moves it 8 units right per step until x reaches 199, and then turns the
 * particle off.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {	
	private GameObject Particle;
	// Use this for initialization
	void Awake () {
		Particle = transform.FindChild("Particle").gameObject;
	}

	void OnEnable() {
		Particle.SetActive(true);
		transform.localPosition = new Vector3(-228f, -253f, -1745f);
	}
	
	void FixedUpdate () {
		if(transform.localPosition.x < 199) {
			transform.localPosition = new Vector3(transform.localPosition.x + 8, transform.localPosition.y, transform.localPosition.z );
		} 
		else if(Particle.activeSelf) {
			Particle.SetActive(false);
		}
	}
}
