// The level-up reward screen and the mission trackers' prefabs.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The Pirates and Medieval trackers, loaded by name as the BootCamp one is: the tracker and its notification pop-up.</summary>
	public static void RegisterMissionPrefabs()
	{
		Engine.Build(() =>
		{
			Tracker<MissionsControlPirates>("MissionsControlPiratesPrefab");
			Tracker<MissionsControlMedieval>("MissionsControlMedievalPrefab");
		});
	}
	static void Tracker<T>(string path) where T : Component
	{
		GameObject missions = new GameObject(path);
		missions.AddComponent<T>();
		Sprite("Notification", missions.transform, "notification", false).gameObject.AddComponent<Notification>();
		Engine.RegisterPrefab(path, missions);
	}

	/// <summary>The reward screen, shown at the end of a wave group or match when a level was reached; Continue goes on.</summary>
	static GameObject Reward(Transform ui)
	{
		GameObject screen = Go("RewardScreen", ui, false);
		Transform labels = Go("Labels", screen.transform).transform;
		foreach (string name in new[] { "Title", "SubTitle", "Reward" }) Label(name, labels);
		Transform sprites = Go("Sprites", screen.transform).transform;
		Sprite("Cannon", sprites, "");
		Sprite("Coins", sprites, "coins");
		Sprite("Slot", sprites, "slot");
		Transform bar = Go("LevelBar", screen.transform).transform;
		Label("Level", bar);
		Add<UI2DSprite>("Frente", bar);
		Sprite("EfeitoFinal", bar, "efeito_final");
		Button("Continue", screen.transform, screen.AddComponent<RewardScreen>(), "Continue");
		return screen;
	}
}
