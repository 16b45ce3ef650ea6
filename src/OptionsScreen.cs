/*
 * Shows and toggles the music and sound settings held in the shared GameOptions object. In Awake,
 * a toggle starts active when its setting is off; the toggle is chosen by whether its name
 * contains "Music" or "Sound".
 */
using UnityEngine;

public class OptionsScreen : MonoBehaviour {

	public GameObject Soundfx;
	private GameOptions options = GameOptions.Get();

	private UIToggle[] radio_button;
	
	void Awake()
	{
		radio_button = this.transform.GetComponentsInChildren<UIToggle>();
		
		foreach(UIToggle radio in radio_button){
			if(!options.MusicEnabled && radio.name.Contains("Music")){
				radio.startsActive = true;
			}else if(!options.SoundfxEnabled && radio.name.Contains("Sound")){
				radio.startsActive = true;
			}
		}
	}

	
	public void activeSounds()
	{
		UISlider slider = Soundfx.GetComponent<UISlider>();
		if(options.SoundfxEnabled) {
			options.SoundfxEnabled = false;
			// The slider is moved to match, 0 for off and 1 for on.
			slider.value = 0;
		}else{
			options.SoundfxEnabled = true;
			slider.value = 1;
		}
	}

	public void activeMusic()
	{
		options.MusicEnabled = !options.MusicEnabled;
	}
}
