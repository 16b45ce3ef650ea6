// Stand-in for the NGUI UI plug-in: UIPanel, the container whose alpha fades all its widgets (alpha).
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	/// <summary>
	/// Opacity of the whole panel, clamped to 0..1.
	/// </summary>
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
