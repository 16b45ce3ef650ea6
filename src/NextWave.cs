/*
 * Shows a get-ready message while enabled, with the next wave number filled in, and disables
 * itself after three seconds. On disable the localized template is restored, so the {wave}
 * placeholder is there for the next showing.
 */
using UnityEngine;

public class NextWave : MonoBehaviour {
	
	UILabel label;
	float time;
	
	void Awake () {
		label = transform.GetComponentInChildren<UILabel>();
	}
	
	void OnEnable () {
		label = transform.GetComponentInChildren<UILabel>();
		time = Time.time;
	}
	
	void OnDisable () {
		label.text =  Localization.Get("INGAME_STORE_GET_READY");
	}
	
	void Update () {
		// Once the number is filled in, Replace finds nothing more to change.
		label.text = label.text.Replace("{wave}", ""+(GameControl.instance.wave+1));
		if(Time.time - time > 3f){
			gameObject.SetActive(false);
		}
	}
}
