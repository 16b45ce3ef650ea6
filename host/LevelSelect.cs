// The main menu's level-select screen, built as the scene holds it.
using UnityEngine;

public static partial class Scenes
{
	static GameObject LevelSelect(Transform root, GameObject menu) { return Screen("LevelSelect", root, menu); }
}
