// Stand-in for the NGUI UI plug-in: UIToggle, a checkbox (startsActive, value, onChange; a tap flips it).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The state the toggle takes in Start (set it before then, e.g. in Awake).
	/// </summary>
	public bool startsActive;
	/// <summary>
	/// Handlers run when a change of value is made after Start.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set
		{
			if (!mStarted)
			{
				startsActive = value;
				return;
			}
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	void Start()
	{
		// Taking the starting state is not a change: onChange does not run.
		mValue = startsActive;
		mStarted = true;
	}

	/// <summary>
	/// Sent on a tap: flips the value while the toggle is enabled.
	/// </summary>
	public void OnClick()
	{
		if (!enabled) return;
		value = !value;
	}
}
