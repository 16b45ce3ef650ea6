/*
 * Start sets the first UILabel on this object or its children to the localized text for key s.
 */
using UnityEngine;

public class getLabel : MonoBehaviour {

	UILabel label;

	public string s;

	// Use this for initialization
	void Start () {
		label = transform.GetComponentInChildren<UILabel>();

		startLabel();
	}

	void startLabel() {
		label.text = Localization.Get(s);
	}
}
