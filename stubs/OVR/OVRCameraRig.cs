// Stand-in for the Oculus VR plug-in: OVRCameraRig, the head rig whose right-eye anchor the gaze crosshair reads (rightEyeAnchor).
using UnityEngine;

public class OVRCameraRig : MonoBehaviour
{
	/// <summary>
	/// The right eye's pose; turning it turns the gaze. Made as a child "RightEyeAnchor" of the rig
	/// in Awake when not set.
	/// </summary>
	public Transform rightEyeAnchor;

	void Awake()
	{
		if (rightEyeAnchor != null) return;
		rightEyeAnchor = transform.FindChild("RightEyeAnchor");
		if (rightEyeAnchor != null) return;
		rightEyeAnchor = new GameObject("RightEyeAnchor").transform;
		rightEyeAnchor.parent = transform;
		rightEyeAnchor.localPosition = Vector3.zero;
		rightEyeAnchor.localRotation = Quaternion.identity;
	}
}
