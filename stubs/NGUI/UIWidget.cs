// Stand-in for the NGUI UI plug-in: UIWidget, a rectangle centred on its object (color, alpha, depth, width, height, SetDimensions, drawRegion, drawingDimensions, SetAnchor).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);

	/// <summary>
	/// The colour's alpha; not clamped, so a fade can read a value below 0.
	/// </summary>
	public override float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// The part of the rectangle that is drawn, as fractions of its size:
	/// (left, bottom, right, top), (0, 0, 1, 1) draws all of it.
	/// </summary>
	public Vector4 drawRegion
	{
		get { return mDrawRegion; }
		set { mDrawRegion = value; }
	}

	/// <summary>
	/// The drawn rectangle in local pixels (left, bottom, right, top): the widget is centred on
	/// its object and cut by drawRegion (each fraction clamped to 0..1).
	/// </summary>
	public Vector4 drawingDimensions
	{
		get
		{
			float x0 = -width * 0.5f;
			float y0 = -height * 0.5f;
			return new Vector4(
				x0 + Mathf.Clamp01(mDrawRegion.x) * width,
				y0 + Mathf.Clamp01(mDrawRegion.y) * height,
				x0 + Mathf.Clamp01(mDrawRegion.z) * width,
				y0 + Mathf.Clamp01(mDrawRegion.w) * height);
		}
	}

	/// <summary>
	/// Anchors all four sides to the target; a widget on the target lends its size to this one
	/// (the widget is stretched over the target). Clearing the targets afterwards keeps that size.
	/// </summary>
	public override void SetAnchor(Transform t)
	{
		base.SetAnchor(t);
		if (t == null) return;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) SetDimensions(w.width, w.height);
	}
}
