/*
 * Shows frames per second, refreshed every 30 frames from the real time elapsed since the last
 * refresh.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	
	int frameCount;
	float timeAccum;
	
	// Update is called once per frame
	void Update() {
		if (frameCount == 30){
			float elapsed = Time.realtimeSinceStartup - timeAccum;
			// Example: 30 frames in 0.5 s give 60. The clamp keeps the value between 0 and 999.
			int fps = Mathf.RoundToInt(Mathf.Clamp(30f / elapsed , 0, 999));
			transform.GetComponent<UILabel>().text = "FPS: " + fps;
			timeAccum = Time.realtimeSinceStartup;
			frameCount = 0;
		}
		frameCount++;
	}

}
