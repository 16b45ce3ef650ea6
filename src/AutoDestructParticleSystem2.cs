using UnityEngine;

/// <summary>
/// Destroys its object once its particle system has no particles left.
/// </summary>
public class AutoDestructParticleSystem2 : MonoBehaviour {

	void Update() {
		if (!particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
