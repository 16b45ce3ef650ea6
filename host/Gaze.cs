// VR gaze input: the crosshair the headset moves, in the levels and the VR main menu.
using UnityEngine;

public static partial class Scenes
{
	static void Gaze(GameControl game, Transform ui)
	{
	}
}
