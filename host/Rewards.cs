// The level-up reward screen and the mission trackers' prefabs.
using UnityEngine;

public static partial class Scenes
{
	static GameObject Reward(Transform ui)
	{
		return Go("RewardScreen", ui, false);
	}
}
