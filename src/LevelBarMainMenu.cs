/*
 * Shows the player's level in a localized label and fades the panel in from 0 by 0.005 per frame,
 * reaching full opacity after 200 frames.
 */
using UnityEngine;

public class LevelBarMainMenu : MonoBehaviour {
	
	UIPanel panel;
	
	void Start () {
		UILabel label = transform.FindChild("Level").GetComponent<UILabel>();
		label.text = Localization.Get("MISSIONS_LEVEL").Replace("{level}", ""+MissionsControl.Instance.Level);
		panel = transform.GetComponent<UIPanel>();
		panel.alpha = 0;
	}
	
	void Update () {
		if(panel.alpha < 1f){
			panel.alpha += 0.005f;
		}
	}
}
