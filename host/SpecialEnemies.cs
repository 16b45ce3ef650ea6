// The special enemies of each theme: prefabs registered under their names.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The names of the theme's special enemy prefabs, in the order the waves index them after the walkers.</summary>
	static string[] SpecialEnemies(string theme)
	{
		return new string[0];
	}
}
