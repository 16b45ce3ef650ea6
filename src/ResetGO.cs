/*
 * Each time the object starts or is re-enabled, resets its sibling PowerUps and Cannons panels:
 * their popups are hidden, their full item lists are shown, and then both panels are switched off.
 */
using UnityEngine;

public class ResetGO : MonoBehaviour {

	void Start () {
		init ();
	}

	void OnEnable(){
		init ();
	}

	void init(){
		transform.parent.FindChild ("PowerUps").FindChild ("PopUp").gameObject.SetActive (false);
		transform.parent.FindChild ("PowerUps").FindChild ("AllPowerUps").gameObject.SetActive (true);
		// Children are set before the panel is deactivated, so the panel opens later with only its
		// list visible.
		transform.parent.FindChild ("PowerUps").gameObject.SetActive (false);

		transform.parent.FindChild ("Cannons").FindChild ("PopUp").gameObject.SetActive (false);
		transform.parent.FindChild ("Cannons").FindChild ("PopUpLocked").gameObject.SetActive (false);
		transform.parent.FindChild ("Cannons").FindChild ("AllCannons").gameObject.SetActive (true);
		transform.parent.FindChild ("Cannons").gameObject.SetActive (false);
	}

}
