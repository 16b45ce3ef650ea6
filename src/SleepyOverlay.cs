/*
 * Fades the overlay's tint in while the cannon's NumControlSlowers is above zero and out
 * otherwise. It starts hidden and deactivates itself at zero alpha.
 */
using UnityEngine;

public class SleepyOverlay : MonoBehaviour {
	private float currentAlpha;
	public float fadeRate = 0.5f;
	private CannonScript cannon;
	private Material mat;
	
	void Start() {
		gameObject.SetActive(false);
		cannon = GameControl.instance.cannon;
		mat = renderer.material;
		mat.SetColor("_Tint", Color.clear);
	}
	void Update() {
		if (cannon.NumControlSlowers > 0) {
			// At the default fadeRate of 0.5, a full fade takes two seconds.
			currentAlpha += fadeRate * Time.deltaTime;
		} else {
			currentAlpha -= fadeRate * Time.deltaTime;
			if (currentAlpha <= 0) {
				gameObject.SetActive(false);
			}
		}
		currentAlpha = Mathf.Clamp01(currentAlpha);
		mat.SetColor("_Tint", Color.white*currentAlpha);
	}
}
