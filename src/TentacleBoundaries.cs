/*
 * Exposes three scene transforms as the movement bounds for tentacles. Left and Right give the x
 * limits, and Bottom gives the hidden height. The static instance is set in Awake, so it is ready
 * before any Start in the scene reads it.
 */
using UnityEngine;



public class TentacleBoundaries : MonoBehaviour 
{
	public Transform LeftTransform;
	public Transform RightTransform;
	public Transform BottomTransform;
	
	public static TentacleBoundaries instance;

	void Awake()
	{
		instance = this;
	}
	[HideInInspector]	public Vector3 Left { get { return LeftTransform.position; } }
	[HideInInspector]	public Vector3 Right { get { return RightTransform.position; } }
	[HideInInspector]	public Vector3 Bottom { get { return BottomTransform.position; } }

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(Left, Right);
		
		Gizmos.color = Color.yellow;
		// Draws the bottom as a 16-unit line centered on Bottom.
		Gizmos.DrawLine(Bottom, Bottom + 8.0f * Vector3.left);
		Gizmos.DrawLine(Bottom, Bottom + 8.0f * Vector3.right);

	}
	
	
}
