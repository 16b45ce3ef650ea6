// Stand-in for the NGUI UI plug-in: UIToggle, a checkbox (startsActive, value, onChange, current; a tap flips it).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange handlers are running, null otherwise.
	/// </summary>
	public static UIToggle current;

	/// <summary>
	/// The state the toggle takes in Start (set it before then, e.g. in Awake).
	/// </summary>
	public bool startsActive;
	/// <summary>
	/// Handlers run when the value changes, and once in Start when the starting state is taken.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void Start()
	{
		// As NGUI does: the value starts opposite, so taking the starting state is a change.
		mValue = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void Set(bool state)
	{
		if (mValue == state) return;
		mValue = state;
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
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
