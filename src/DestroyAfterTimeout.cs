using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys its object timeout seconds (unpaused) after Start, leaving smokeParticle, if set, in
/// its place.
/// </summary>
public class DestroyAfterTimeout : MonoBehaviour {
	public float timeout;
	public GameObject smokeParticle;

	IEnumerator Start() {
		yield return StartCoroutine(Clk.WaitSeconds(timeout));
		if (smokeParticle != null) {
			Instantiate(smokeParticle, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
