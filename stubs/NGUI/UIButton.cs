// Stand-in for the NGUI UI plug-in: UIButton, whose OnClick message runs its onClick handlers while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Sent on a tap (SendMessage("OnClick")); a disabled button ignores it.
	/// </summary>
	public void OnClick()
	{
		if (!enabled) return;
		EventDelegate.Execute(onClick);
	}
}
