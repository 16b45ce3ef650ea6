/*
 * Steps through four tutorial pages named Tela_01 to Tela_04 under telas, showing one at a time
 * and toggling the previous, next and play buttons to suit the page. Enabling restarts at page
 * one, and disabling reports to analytics whether the last page was ever reached.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {

	public GameObject next, prev, play;
	public Transform telas;
	bool tutorialCompleted = false;

	int actualScreen = 1;

	void OnEnable(){

		// Hides any page left active from an earlier visit, so that only page one shows.
		for (int i = 1; i <= 4; i++) { //for store state
			if (telas.FindChild ("Tela_0" + i).gameObject.activeSelf) {
				telas.FindChild ("Tela_0" + i).gameObject.SetActive (false);
			}
		}
		
		telas.FindChild ("Tela_01").gameObject.SetActive (true);
		actualScreen = 1;
		prev.SetActive (false);
		next.SetActive (true);
		play.SetActive (false);
	}

	void OnDisable(){
		int completed = 0;	//false
		if (tutorialCompleted) {
			completed = 1;	//true
		}
		GameAnalyticsSDK.GA_Design.NewEvent ("TutorialCompleted", completed);	//analytics
	}

	/// <summary>
	/// Relies on the next button being hidden on page four, since page names are built from a
	/// single digit.
	/// </summary>
	public void NextScreen(){
		prev.SetActive (true);
		telas.FindChild ("Tela_0" + actualScreen).gameObject.SetActive (false);
		actualScreen += 1;
		telas.FindChild ("Tela_0" + actualScreen).gameObject.SetActive (true);

		if (actualScreen == 4) { //changing buttons
			// Stays true once set, even if the player goes back a page.
			tutorialCompleted=true;
			next.SetActive (false);
			play.SetActive (true);
		}
	}

	public void PrevScreen(){
		next.SetActive (true);
		play.SetActive (false);
		telas.FindChild ("Tela_0" + actualScreen).gameObject.SetActive (false);
		actualScreen -= 1;
		telas.FindChild ("Tela_0" + actualScreen).gameObject.SetActive (true);

		if (actualScreen == 1) { //changing buttons
			prev.SetActive (false);
		}
	}
}
