/*
 * Main menu component with a private wiki field and an empty Start.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour {
	GameObject wiki;
	
	void Start () {
	}
}
