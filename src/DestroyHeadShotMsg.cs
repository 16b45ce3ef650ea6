/*
 * Floating headshot message: each time it is enabled it becomes fully opaque, then drifts upward
 * and fades each frame until it hides itself.
 */
using UnityEngine;

public class DestroyHeadShotMsg : MonoBehaviour {

	private float valorX;
	private float valorY;
	private UILabel label;
	
	void Start () {
		label = transform.GetComponent<UILabel>();
		label.alpha = 1.0f;
	}
	
	void OnEnable(){
		label = transform.GetComponent<UILabel>();
		label.alpha = 1.0f;
	}
	
	void Update () {
		// Rises 2 units per second, whatever the frame rate.
		valorY = 2f * Time.deltaTime;
		// The fade is per frame, not per second: starting at 1.0 and losing 0.025 a frame, it goes
		// below zero after about 41 frames.
		label.alpha -= 0.025f;
		transform.position = new Vector3(transform.position.x, transform.position.y + valorY, transform.position.z);
		if(label.alpha < 0){
			transform.gameObject.SetActive(false);
		}
	}
}
