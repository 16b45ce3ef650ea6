/*
 * When enabled, plays a sound, grows the label's font in steps of 10 up to 200, waits, and
 * unpauses unless endGame is set. It then waits again, shrinks the font back to 0 and disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class LabelDisappearRoutine : MonoBehaviour {
	
	public bool endGame;
	
	void OnEnable () {
		transform.GetComponent<UIPlaySound>().Play();
		StartCoroutine(disapearLabel());
	}
	
	/// <summary>
	/// Resets the size so the next enable starts small. It also unpauses, unless endGame is set or
	/// the Missions object under the grandparent is active.
	/// </summary>
	void OnDisable () {
		transform.GetComponent<UILabel>().fontSize = 0;
		if(!endGame && !transform.parent.parent.FindChild("Missions").gameObject.activeInHierarchy)
			PauseControl.instance.UnpauseGame();
	}
	
	IEnumerator disapearLabel(){
		while(transform.GetComponent<UILabel>().fontSize < 200){
			transform.GetComponent<UILabel>().fontSize += 10;
			yield return new WaitForSeconds(.01f);
		}
		// After growing, the label holds for 0.5 s before unpausing and a further 1.5 s before
		// shrinking.
		yield return new WaitForSeconds(.5f);
		if(!endGame){
			PauseControl.instance.UnpauseGame();
		}
		yield return new WaitForSeconds(1.5f);
		while(transform.GetComponent<UILabel>().fontSize > 0){
			transform.GetComponent<UILabel>().fontSize -= 10;
			yield return new WaitForSeconds(.01f);
		}
		transform.gameObject.SetActive(false);
	}
}
