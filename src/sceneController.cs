/*
 * Holds UI callbacks that show or hide newGO and oldGO or load scenes asynchronously; changeGO
 * does nothing unless both objects are set.
 */
using UnityEngine;

public class sceneController : MonoBehaviour
{
	public GameObject newGO;
	public GameObject oldGO;
	public string NewScene;
	
	public void activateGO()
	{
		if (newGO != null)
		{
			newGO.SetActive(true);
		}
	}
	
	public void changeGO()
	{
		if (oldGO != null && newGO != null)
		{
			oldGO.SetActive(false);
			newGO.SetActive(true);
		}
	}

	public void deactivateGO()
	{
		if (oldGO != null)
		{
			oldGO.SetActive(false);
		}
	}
	
	public void changeScene()
	{
		// Stores the target scene under NextLevel in PlayerPrefs, then loads the Loading scene
		// rather than the target itself.
		PlayerPrefs.SetString("NextLevel", NewScene);
		Application.LoadLevelAsync("Loading");

	}
	
	public void changeScene1()
	{
		PlayerPrefs.SetString("NextLevel", NewScene);
		Application.LoadLevelAsync("Loading1");
	}
	
	public void GoToMainMenu()
	{
		Application.LoadLevelAsync("FirstScreen");
	}

	public void GoToMainMenu1()
	{
		Application.LoadLevelAsync("MainMenu1");
	}

	public void ReloadScene(){
		Application.LoadLevelAsync(Application.loadedLevel);
	}
	
}
