// Stand-in for the NGUI UI plug-in: UICenterOnChild, keeps which child of a scrolling list is centred (CenterOn, centeredObject).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	/// <summary>
	/// The child last centred, or null before any.
	/// </summary>
	public GameObject centeredObject { get { return mCenteredObject; } }

	public void CenterOn(Transform target)
	{
		mCenteredObject = target != null ? target.gameObject : null;
	}
}
