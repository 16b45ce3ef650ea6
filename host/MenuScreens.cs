// The main menu's screens, built as the scene holds them.
using UnityEngine;

public static partial class Scenes
{
	static GameObject Options(Transform root, GameObject menu) { return Screen("Options", root, menu); }
	static GameObject About(Transform root, GameObject menu) { return Screen("About", root, menu); }
	static GameObject Achievements(Transform root, GameObject menu) { return Screen("Achievements", root, menu); }
	static GameObject Wiki(Transform root, GameObject menu) { return Screen("Wiki", root, menu); }
	static GameObject Tutorial(Transform root, GameObject menu) { return Screen("Tutorial", root, menu); }
	static GameObject GetMoreCoins(Transform root, GameObject menu) { return Screen("GetMoreCoins", root, menu); }
}
