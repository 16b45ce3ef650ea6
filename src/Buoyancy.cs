using UnityEngine;

/// <summary>
/// Pushes its rigidbody up while it is below waterLevel, harder the deeper it is; forceScale 0
/// lets it sink.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Buoyancy : MonoBehaviour {
	public float forceScale = 20;
	public float waterLevel = 0;

	void FixedUpdate() {
		float depth = waterLevel - transform.position.y;
		if (depth > 0) {
			// A spring toward the surface; the velocity term damps the bobbing. Against gravity it
			// settles about 10 / forceScale below waterLevel.
			rigidbody.AddForce(Vector3.up * forceScale * (depth - rigidbody.velocity.y * 0.5f), ForceMode.Acceleration);
		}
	}
}
