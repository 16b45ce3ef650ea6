/*
 * Each time this object is enabled, it restarts a timer that shows the main menu buttons 2.1
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class ActivateButtonsMainMenu : MonoBehaviour {
	public GameObject MainMenuButtons;
	
	void OnEnable () {
		// Cancels a wait left over from an earlier enable, so only one timer runs.
		StopAllCoroutines();
		StartCoroutine("ActivateButtons");
	}

	IEnumerator ActivateButtons(){
		yield return new WaitForSeconds(2.1f);
		MainMenuButtons.SetActive(true);
	}
}
