// Stand-in for the NGUI UI plug-in: UIToggledObjects, shows objects while its toggle is on (activate) and others while it is off (deactivate).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake()
	{
		GetComponent<UIToggle>().onChange.Add(new EventDelegate(Toggle));
	}

	public void Toggle()
	{
		bool val = UIToggle.current.value;
		if (!enabled) return;
		foreach (GameObject go in activate) if (go != null) go.SetActive(val);
		foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
	}
}
