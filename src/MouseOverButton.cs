/*
 * Shows every object in buttons while the pointer is over this object's collider, and hides them
 * again when it leaves.
 */
using UnityEngine;

public class MouseOverButton : MonoBehaviour {

	public GameObject[] buttons;

	void OnMouseEnter () {
		foreach(GameObject go in buttons)
			go.SetActive(true);
	}
	void OnMouseExit () {
		foreach(GameObject go in buttons)
			go.SetActive(false);
	}
}
