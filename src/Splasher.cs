using UnityEngine;

/// <summary>
/// Splashes (sound and the shared small splash) each time its object enters the water, a trigger
/// tagged "water"; with SplashOnlyOnce set, only the first time.
/// </summary>
public class Splasher : MonoBehaviour {
	public AudioClip splashingSound;
	public bool SplashOnlyOnce;

	private bool splashed = false;

	void OnTriggerEnter(Collider other) {
		if (!other.CompareTag("water") || (SplashOnlyOnce && splashed)) {
			return;
		}
		splashed = true;
		AudioSource.PlayClipAtPoint(splashingSound, transform.position);
		SmallSplashSystem.instance.EmitSplash(transform.position, Quaternion.identity);
	}
}
