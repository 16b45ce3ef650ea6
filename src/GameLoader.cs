using UnityEngine;
using System.Collections;

/// <summary>
/// Runs in the "Loading" scene: additively loads the requested scene, then tears down the loading
/// objects on any key once it is loaded, or at once for MainMenu.
/// </summary>
public class GameLoader : MonoBehaviour
{
	public GameObject[] GameObjectsToDestroyAfterLoading;

	public LoadingScreen LoadingScreenInterface;

	private static bool _loading = false;
	public static bool IsLoading {get{return _loading;}}
	private bool loaded = false;

	/*
	 * Scene load by name
	 */
	private static string sceneToLoadWhenReadyString = "default";
	public static string GetLastSceneLoadedByName(){
		return sceneToLoadWhenReadyString;
	}

	/// <summary>
	/// Loads a scene with loading screen.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void LoadSceneWithLoadingScreen(string scene)
	{
		sceneToLoadWhenReadyString = scene;
		sceneToLoadWhenReadyInt = -1;
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Loads a scene with loading screen.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void LoadSceneWithLoadingScreen(int scene)
	{
		_loading = false;
		sceneToLoadWhenReadyInt = scene;
		sceneToLoadWhenReadyString = null;
		Application.LoadLevel("Loading");
	}

	/*
	 * Scene load by int
	 */
	private static int sceneToLoadWhenReadyInt = -1;

	/*
	 * Generic
	 */

	void Start()
	{
		StartCoroutine(LoadingOperation());
	}

	IEnumerator LoadingOperation()
	{
		_loading = true;
		yield return
			sceneToLoadWhenReadyString != null ?
				Application.LoadLevelAdditiveAsync(sceneToLoadWhenReadyString) :
					Application.LoadLevelAdditiveAsync(sceneToLoadWhenReadyInt);
		loaded = true;
		// Read before the fields are cleared below, so it must stay above that reset.
		bool skipScreen = (sceneToLoadWhenReadyString == "MainMenu");
		//Clear stuffs
		sceneToLoadWhenReadyInt = -1;
		sceneToLoadWhenReadyString = null;

		if(skipScreen)
		{
			GoToGame ();
		}
	}

	public void GoToGame()
	{
		foreach(GameObject go in GameObjectsToDestroyAfterLoading)
			Destroy(go);
		
		Resources.UnloadUnusedAssets();
		
		_loading = false;
	}

	void Update()
	{
		if(loaded && Input.anyKeyDown)
		{
			GoToGame();
		}
	}
}
