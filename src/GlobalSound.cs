/*
 * In Start, activates the Music object when music is enabled in GameOptions.
 */
using UnityEngine;

public class GlobalSound : MonoBehaviour {
	public GameObject Music;
	private GameOptions options = GameOptions.Get ();
	
	void Start () {
		if (options.MusicEnabled) {
			Music.SetActive (options.MusicEnabled);
		}
	}
	
	void Update () {
	
	}
}
