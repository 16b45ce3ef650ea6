// Stand-in for the NGUI UI plug-in: UISlider, a 0..1 value (value).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	/// <summary>
	/// Position of the thumb, clamped to 0..1.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
