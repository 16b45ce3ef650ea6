/*
 * Keeps the first instance alive across scene loads and destroys later copies in Start; StopMusic
 * destroys it so the next one takes over.
 */
using UnityEngine;

public class MenuMusicControl : MonoBehaviour {
	
	private static GameObject instance = null;
	
	void Start ()
	{

		if(instance == null)
		{
			instance = gameObject;
			DontDestroyOnLoad(gameObject);
		}else{
			GameObject.Destroy(gameObject);
		}

	}

	public static void StopMusic ()
	{
	    Destroy(instance);
		instance = null;
	}
}
