// Stand-in for the NGUI UI plug-in: UIRect, the base of widgets and panels (alpha, parent, SetAnchor and the four anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>
	/// One side's anchor; a null target means the side is not anchored.
	/// </summary>
	public class AnchorPoint
	{
		public Transform target;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>
	/// Opacity of this rectangle, 1 opaque, 0 invisible.
	/// </summary>
	public abstract float alpha { get; set; }

	/// <summary>
	/// The nearest UIRect on an ancestor of this object, or null when there is none.
	/// </summary>
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
				t = t.parent;
			}
			return null;
		}
	}

	/// <summary>
	/// Anchors all four sides to the target.
	/// </summary>
	public virtual void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		bottomAnchor.target = t;
		topAnchor.target = t;
	}
}
