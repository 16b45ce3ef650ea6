using UnityEngine;

/// <summary>
/// A power-up's info and effect. GameControl queues it while usesLeft &gt; 0, runs it for duration
/// seconds when duration &gt; 0, and otherwise just calls onAcquire.
/// </summary>
public class PowerupBase : MonoBehaviour {
	public string id;
	public int usesLeft;
	public float duration;
	public float timeLeft;

	// Look of the pickup coin; null customMesh keeps the coin's default mesh.
	public Mesh customMesh;
	public Texture coinTexture;

	// What a queued power-up launches from the cannon (chicken, komodo, porcupine, ...).
	public GameObject projectilePrefab;

	public virtual void onAcquire() {
	}

	public virtual void onTimeout() {
	}

	/// <summary>
	/// Spends a use, leaving the queue when none are left, and returns the prefab GameControl
	/// instantiates and launches (null launches nothing).
	/// </summary>
	public virtual GameObject doShoot(Vector3 pos, Quaternion dir) {
		usesLeft--;
		if (usesLeft <= 0) {
			GameControl.instance.PowerupRanOut();
		}
		return projectilePrefab;
	}
}
