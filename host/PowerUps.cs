// The level's power-ups, coins and crates, as the scenes hold them.
using UnityEngine;

public static partial class Scenes
{
	static void PowerUps(GameControl game, Transform ui)
	{
		game.powerupList = new GameObject[0];
		game.cratePowerupList = new GameObject[0];
	}
}
