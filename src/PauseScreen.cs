/*
 * Toggles pause. When paused it resumes, shows the HUD next to the missions screen, plays the
 * screen's sound and hides it; otherwise it shows the missions screen and pauses.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour {
	public MissionsScreen ms;

	public void pauseGame(){
		if(PauseControl.instance.gamePaused){
			PauseControl.instance.UnpauseGame();
			ms.transform.parent.FindChild("HUD").gameObject.SetActive(true);
			ms.transform.GetComponent<UIPlaySound>().Play();
			ms.gameObject.SetActive(false);
		}else{
			ms.gameObject.SetActive(true);
			PauseControl.instance.PauseGame();
		}
	}
}
