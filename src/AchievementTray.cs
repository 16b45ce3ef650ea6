/*
 * Holds the tray size constants and a sound clip. Show is a coroutine that runs init on its first
 * call, then waits three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


public class AchievementTray : MonoBehaviour {
	public const int TrayWidth = 315;
	public const int TrayHeight = 70;


	public AudioClip achievementSound;
	
	private bool needsInit = true;

	void init()
	{ 
		needsInit = false;
	}
	
	public void DisplayAchievements()
	{
	}
	
	public IEnumerator Show()
	{
		if ( needsInit)
		{
			init();
		}

		yield return new WaitForSeconds(3.0f);
	}
	
}
