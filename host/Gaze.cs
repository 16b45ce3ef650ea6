// VR gaze input: the crosshair the headset moves, in the levels and the VR main menu.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>NGUI's layer, that the crosshair hovers and clicks; the VR main menu's own buttons have their own layer.</summary>
	const int UILayer = 5, MenuButtonsLayer = 8;

	/// <summary>A collider on the UI layer at a place in the world, where the gaze ray meets it.</summary>
	static void Gazeable(Transform button, Vector3 at)
	{
		button.gameObject.layer = UILayer;
		button.position = at;
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1f, 0.2f);
	}

	/// <summary>The crosshair on the rig (its click and hover ray runs 0.6 under the eye in a level), and the level's panels in front of the head.</summary>
	static void Gaze(GameControl game, Transform ui)
	{
		Physics.IgnoreLayerCollision(UILayer, 9);
		Physics.IgnoreLayerCollision(UILayer, 10);
		Crosshair3D crosshair = Add<Crosshair3D>("Crosshair");
		crosshair.gameObject.AddComponent<MeshRenderer>();
		crosshair.cameraController = game.OVRCamera.transform.parent.GetComponent<OVRCameraRig>();
		crosshair.lm = 1 | 1 << UILayer;
		crosshair.aim = ~(1 << 10);
		Vector3 front = game.OVRCamera.transform.position + new Vector3(0, -0.6f, 6f);
		Gazeable(ui.FindChild("Missions/Buttons/Play"), front);
		Gazeable(ui.FindChild("GameOver/PlayAgain"), front + Vector3.left * 1.5f);
		Gazeable(ui.FindChild("GameOver/MainMenu"), front + Vector3.right * 1.5f);
	}

	/// <summary>
	/// The VR main menu: the headset and its crosshair, the menu kept in front of the head, its
	/// buttons (shown after a delay) turned to the player, each showing its labels and lighting up
	/// when looked at, and the same screens as the main menu, their buttons in a row under it.
	/// </summary>
	static void MainMenu1()
	{
		Transform root = MenuRoot();

		Camera camera = Headset(Vector3.zero);
		Transform eye = camera.transform;
		eye.gameObject.AddComponent<GlobalClickTestNewMenu>().lm = 1 << MenuButtonsLayer;
		Crosshair3D1 crosshair = Add<Crosshair3D1>("Crosshair");
		crosshair.gameObject.AddComponent<MeshRenderer>();
		crosshair.transform.position = Vector3.forward * 10f;
		crosshair.cameraController = camera;
		crosshair.IsMainMenu = true;
		crosshair.lm = crosshair.aim = 1 << UILayer | 1 << MenuButtonsLayer;
		MenuCameraFollow follow = root.gameObject.AddComponent<MenuCameraFollow>();
		follow.ang = 180f; follow.r = 10f;

		GameObject menu = MenuPanel(root);
		Transform buttons = Go("Buttons", menu.transform, false).transform;
		menu.AddComponent<ActivateButtonsMainMenu>().MainMenuButtons = buttons.gameObject;
		BotaoTesteMainMenu turn = buttons.gameObject.AddComponent<BotaoTesteMainMenu>();
		turn.player = eye; turn.rotSpeed = 2f;

		GameObject[] screens = { LevelSelect(root, menu), Options(root, menu), About(root, menu), Achievements(root, menu), Wiki(root, menu), Tutorial(root, menu), GetMoreCoins(root, menu) };
		string[] names = { "Play", "Options", "About", "Achievements", "Wiki", "Tutorial", "GetMoreCoins" };
		for (int i = 0; i < names.Length; i++)
		{
			Transform button = SwapButton(names[i], buttons, menu, screens[i]).transform;
			Gazeable(button, root.TransformPoint(new Vector3((i - 3) * 2f, 0, 0)));
			button.gameObject.layer = MenuButtonsLayer;
			ButtonMainMenu lit = button.gameObject.AddComponent<ButtonMainMenu>();
			Label("Label", Go("Labels", button, false).transform).gameObject.AddComponent<getLabel>().s = "MAIN_MENU_" + names[i].ToUpperInvariant();
			lit.Lights = Go("Lights", button).transform;
			Go("01", lit.Lights).AddComponent<Light>();
			Go("02", lit.Lights).AddComponent<Light>();
			lit.myColor = new Color(1f, 0.8f, 0.2f);
		}
		foreach (Transform screen in root)
		{
			if (screen.gameObject == menu || screen.GetComponent<UIButton>() != null) continue;
			UIButton[] row = screen.GetComponentsInChildren<UIButton>(true);
			for (int i = 0; i < row.Length; i++)
			{
				Gazeable(row[i].transform, root.TransformPoint(new Vector3((i - (row.Length - 1) / 2f) * 2f, -2f, 0)));
				row[i].gameObject.AddComponent<zoomButton>();
			}
		}
	}
}
