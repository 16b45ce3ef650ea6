// The scenes the code loads, built in code as the editor would have saved them: objects, children, tags, layers and field links.
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("FirstScreen", () => LoadingScene(true));
		Engine.RegisterScene("Loading", () => LoadingScene(false));
		Engine.RegisterScene("Loading1", () => LoadingScene(false));
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("MainMenu1", MainMenu1);
		Engine.RegisterScene("default", BootCamp);
		Engine.RegisterScene("pirates", Pirates);
		Engine.RegisterScene("medieval", Medieval);
		RegisterLevelPrefabs();
		RegisterMissionPrefabs();
	}

	// ---- building blocks ----------------------------------------------------------------
	public static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}
	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Go(name, parent, active).AddComponent<T>();
	}
	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}
	public static UISprite Sprite(string name, Transform parent, string sprite, bool active = true)
	{
		UISprite s = Add<UISprite>(name, parent, active);
		s.spriteName = sprite;
		return s;
	}
	/// <summary>A tappable sprite whose UIButton calls target.method, as the scene's event list does.</summary>
	public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, bool active = true)
	{
		UIButton button = Sprite(name, parent, "button_" + name.ToLowerInvariant(), active).gameObject.AddComponent<UIButton>();
		if (target != null) button.onClick.Add(new EventDelegate(target, method));
		return button;
	}
	/// <summary>A button that swaps one panel for another through sceneController.changeGO.</summary>
	public static UIButton SwapButton(string name, Transform parent, GameObject from, GameObject to)
	{
		sceneController swap = Add<sceneController>(name + "Swap", parent);
		swap.oldGO = from;
		swap.newGO = to;
		return Button(name, parent, swap, "changeGO");
	}
	/// <summary>A button that loads a scene through sceneController.changeScene (the Loading scene reads NextLevel).</summary>
	public static UIButton SceneButton(string name, Transform parent, string scene)
	{
		sceneController change = Add<sceneController>(name + "Scene", parent);
		change.NewScene = scene;
		return Button(name, parent, change, "changeScene");
	}

	// ---- Loading ------------------------------------------------------------------------
	static void LoadingScene(bool firstScreen)
	{
		Add<Loading>("Loading").IsFirstScreen = firstScreen;
		Transform root = Go("UI Root").transform;
		Localize(root);
		Label("Tip", root).gameObject.AddComponent<PegaDicas>();
	}

	/// <summary>The localization texts by the system language (GlobalVariables), first in the scene.</summary>
	static void Localize(Transform parent)
	{
		GlobalVariables texts = Add<GlobalVariables>("GlobalVariables", parent);
		texts.text_ENUS = Resources.Load<TextAsset>("EN-US");
		texts.text_PTBR = Resources.Load<TextAsset>("PT-BR");
	}

	// ---- MainMenu -----------------------------------------------------------------------
	/// <summary>The menu panel both main menus hold: the coin balance and the mission level bar.</summary>
	static GameObject MenuPanel(Transform root)
	{
		GameObject menu = Go("MainMenu", root);
		menu.AddComponent<MainMenuScreen>();
		Label("Coins", menu.transform).gameObject.AddComponent<Coins>();
		Transform bar = Go("LevelBar", menu.transform).transform;
		bar.gameObject.AddComponent<UIPanel>();
		Label("Level", bar);
		bar.gameObject.AddComponent<LevelBarMainMenu>();
		return menu;
	}
	/// <summary>What both main menus hold: the texts, the missions' forwarder and the menu music.</summary>
	static Transform MenuRoot()
	{
		Transform root = Go("UI Root").transform;
		Localize(root);
		Add<MissionsControl>("MissionsControl");
		GameObject music = Go("Music", null, false);
		music.AddComponent<AudioSource>().loop = true;
		music.AddComponent<MenuMusicControl>();
		Add<GlobalSound>("GlobalSound").Music = music;
		return root;
	}

	static void MainMenu()
	{
		Transform root = MenuRoot();

		GameObject menu = MenuPanel(root);
		LogoBehavior logo = Sprite("Logo", menu.transform, "logo").gameObject.AddComponent<LogoBehavior>();
		logo.frames = Sprite("Frames", logo.transform, "logo_frames", false).gameObject;

		Transform buttons = Go("Buttons", menu.transform).transform;
		SwapButton("Play", buttons, menu, LevelSelect(root, menu));
		SwapButton("Options", buttons, menu, Options(root, menu));
		SwapButton("About", buttons, menu, About(root, menu));
		SwapButton("Achievements", buttons, menu, Achievements(root, menu));
		SwapButton("Wiki", buttons, menu, Wiki(root, menu));
		SwapButton("Tutorial", buttons, menu, Tutorial(root, menu));
		SwapButton("GetMoreCoins", buttons, menu, GetMoreCoins(root, menu));
	}

	/// <summary>An inactive panel of the main menu with a Back button to the menu.</summary>
	public static GameObject Screen(string name, Transform root, GameObject menu)
	{
		GameObject screen = Go(name, root, false);
		SwapButton("Back", screen.transform, screen, menu);
		return screen;
	}
}
