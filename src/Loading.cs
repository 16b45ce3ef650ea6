using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the stored next scene, or the main menu when this is the first screen or nothing is
/// stored.
/// </summary>
public class Loading : MonoBehaviour {
	
	private string nextLevel = string.Empty;
	
	public bool IsFirstScreen = false;
	
	// Use this for initialization
	void Start () {
		if(IsFirstScreen)
			nextLevel = "MainMenu";
		else
			nextLevel = PlayerPrefs.GetString("NextLevel", "MainMenu");
		// Resets the play-again flag on every pass through this loader.
		PlayerPrefs.SetInt("PlayAgain", 0);
		Application.targetFrameRate = 60;
		StartCoroutine(DelayedSceneLoad());
	}
	
	private IEnumerator DelayedSceneLoad()
	{
		// First wait for a frame to start so we are sure we can access start time correctly.
		yield return 0;
		
		// Give enough of a pause for the screen to draw before loading the new level to make it seem more deliberate.
		yield return new WaitForSeconds(0.1f);
		
		// Do an asynchronous load of the scene
		float startTime = Time.realtimeSinceStartup;
		// The log measures only the async load, not the two waits before it.
		AsyncOperation async = Application.LoadLevelAsync(nextLevel); 
		yield return async;
		Debug.Log("[SceneLoad] Completed: " + (Time.realtimeSinceStartup -  startTime).ToString("F2") + " sec(s)");
	}
}
