/*
 * In Awake, loads localization from the Portuguese text asset on a Portuguese system and from the
 * English one otherwise.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {
	SystemLanguage language;
	public TextAsset text_PTBR;
	public TextAsset text_ENUS;
	TextAsset text_Used;

	void Awake(){
		language = Application.systemLanguage;
		switch (language){
		case SystemLanguage.Portuguese:
			text_Used = text_PTBR;
			break;
		default:
			text_Used = text_ENUS;
			break;
		}
		Localization.Load (text_Used);
	}
}
