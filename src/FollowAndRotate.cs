using UnityEngine;

/// <summary>
/// Keeps its object on followTarget, in position and rotation, every frame.
/// </summary>
public class FollowAndRotate : MonoBehaviour {
	public Transform followTarget;

	void LateUpdate() {
		if (followTarget == null) {
			return;
		}
		transform.position = followTarget.position;
		transform.rotation = followTarget.rotation;
	}
}
