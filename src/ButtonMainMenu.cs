/*
 * Highlights a menu button while it is hovered: _OnMouseHover shows its labels and tints two
 * lights, and LateUpdate hides the labels on any frame without a hover call.
 */
using UnityEngine;

public class ButtonMainMenu : MonoBehaviour {
	public Transform Lights;
	public Color myColor;
	GameObject labels;
	bool showText;
	Light light01;
	Light light02;
	
	void Awake(){
		labels = transform.FindChild("Labels").gameObject;
		light01 = Lights.FindChild("01").GetComponent<Light>();
		light02 = Lights.FindChild("02").GetComponent<Light>();
	}
	
	void _OnMouseHover () {
		if(labels != null){
			labels.SetActive(true);
		}
		showText = true;
		light01.color = myColor;
		light02.color = myColor;
	}
	
	/// <summary>
	/// showText is cleared after each check, so the labels stay visible only while _OnMouseHover
	/// keeps being called before LateUpdate.
	/// </summary>
	void LateUpdate () {
		if(!showText){
			labels.SetActive(false);
		}
		showText = false;
	}
}
