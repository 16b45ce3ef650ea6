using UnityEngine;

/// <summary>
/// Rigid rotation and translation
/// </summary>
public struct OVRPose
{
    /// <summary>
    /// Position plus rotation; both together describe one rigid pose.
    /// </summary>
    public Vector3 position;
    public Quaternion orientation;
}
