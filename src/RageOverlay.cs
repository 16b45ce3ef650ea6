/*
 * Shows a pulsing overlay. Show starts a coroutine that fades the material tint in from clear,
 * then repeatedly flashes it to black and back while scaling up 15 percent. Hide sets a flag that
 * ends the loop, fades the tint back to clear and then hides the renderer.
 */
using UnityEngine;
using System.Collections;

public class RageOverlay : MonoBehaviour {
	bool fadeOut = false;
	
	void Start() {
		renderer.enabled = false;
	}
	
	public void Show() {
		StartCoroutine(showOverlay());
	}
	
	public void Hide() {
		fadeOut = true;
	}
	
	IEnumerator fadeColor(Material mat, Transform xform, float speed, Color src, Color dst, float src_scale, float dst_scale) {
		float t = 0.0f;
		while (t < 1.0f) {
			mat.SetColor("_Tint", Color.Lerp(src, dst, t));
			xform.localScale = Vector3.one * Mathf.Lerp(src_scale, dst_scale, t);
			// t grows by deltaTime times speed, so speed 0.5 gives a fade of about 2 seconds and
			// speed 12 one of about 0.08 seconds.
			t += Time.deltaTime * speed;
			yield return null;
		}
	}
	
	IEnumerator showOverlay() {
		Material mat = null;
		while (mat == null) {
			if (renderer == null) {
				yield return null;
			} else {
				mat = renderer.material;
			}
		}
		
		Transform xform = transform;
		
		renderer.enabled = true;
		
		yield return StartCoroutine(fadeColor(mat, xform, 0.5f, Color.clear, Color.white, 1.0f, 1.0f));
		
		// The flag is only checked between pulses, so Hide takes effect after the current pulse
		// and its 1.2 second wait; the flag is reset so a later Show loops again.
		while(!fadeOut) {
			yield return StartCoroutine(fadeColor(mat, xform, 12.0f, Color.white, Color.black, 1.0f, 1.15f));
			yield return StartCoroutine(fadeColor(mat, xform, 6.0f, Color.black, Color.white, 1.15f, 1.0f));
			yield return new WaitForSeconds(1.2f);
		}
		
		fadeOut = false;
		yield return StartCoroutine(fadeColor(mat, xform, 0.5f, Color.white, Color.clear, 1.0f, 1.0f));
		
		renderer.enabled = false;
	}
}
