/*
 * Grows the child label's font by 5 each physics step up to 250, holds that size for 2 seconds,
 * then resets the size to 0 and hides the object.
 */
using UnityEngine;

public class EndWave : MonoBehaviour {
		
	UILabel label;
	float time;
	
	void OnEnable () {
		label = transform.GetComponentInChildren<UILabel>();
		time = 0;
	}
	
	void FixedUpdate () {
		if(label.fontSize < 250){
			label.fontSize += 5;
		}else{
			// A time of 0 means the hold hasn't started yet; OnEnable resets it for the next
			// showing.
			if(time == 0){
				time = Time.time;
			}
			if(Time.time - time > 2f){
				label.fontSize = 0;
				gameObject.SetActive(false);
			}
		}
	}
}
