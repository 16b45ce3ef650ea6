// Stand-in for the NGUI UI plug-in: UI2DSprite, a widget with a fill fraction (fillAmount; height from UIWidget).
using UnityEngine;

public class UI2DSprite : UIWidget
{
	float mFillAmount = 1f;

	/// <summary>
	/// Shown fraction of the sprite, clamped to 0..1.
	/// </summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
