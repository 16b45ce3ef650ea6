/*
 * Publishes the scene's instance through the static Instance in Start.
 */
using UnityEngine;

public class PixiePathContainer : PathContainer {
	
	[HideInInspector]
	public static PixiePathContainer Instance;

	public void Start()
	{
		Instance = this;
	}
}
