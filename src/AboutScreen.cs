/*
 * Opens the EULA, privacy policy and terms pages with Application.OpenURL, reading each address
 * from a localization key.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class AboutScreen : MonoBehaviour {

	public void openEULA() {
		Application.OpenURL(Localization.Get("ABOUT_EULA_URL"));
	}

	public void openPrivacy() {
		Application.OpenURL(Localization.Get("ABOUT_PRIVACY_POLICY_URL"));
	}

	public void openTOS() {
		Application.OpenURL(Localization.Get("ABOUT_TERMS_OF_SERVICE_URL"));
	}
}
