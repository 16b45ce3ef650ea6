// The main menu's screens, built as the scene holds them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Sound and music toggles (a checked toggle means muted, its Checkmark shows) and the effects slider.</summary>
	static GameObject Options(Transform root, GameObject menu)
	{
		GameObject screen = Screen("Options", root, menu);
		OptionsScreen options = screen.AddComponent<OptionsScreen>();
		options.Soundfx = Add<UISlider>("Soundfx", screen.transform).gameObject;
		OptionToggle("SoundToggle", screen.transform, options, "activeSounds");
		OptionToggle("MusicToggle", screen.transform, options, "activeMusic");
		return screen;
	}
	static void OptionToggle(string name, Transform parent, OptionsScreen options, string method)
	{
		GameObject toggle = Button(name, parent, options, method).gameObject;
		toggle.AddComponent<UIToggle>();
		toggle.AddComponent<UIToggledObjects>().activate.Add(Sprite("Checkmark", toggle.transform, "checkmark").gameObject);
	}

	static GameObject About(Transform root, GameObject menu)
	{
		GameObject screen = Screen("About", root, menu);
		AboutScreen about = screen.AddComponent<AboutScreen>();
		Button("EULA", screen.transform, about, "openEULA");
		Button("Privacy", screen.transform, about, "openPrivacy");
		Button("Terms", screen.transform, about, "openTOS");
		return screen;
	}

	/// <summary>The list fills from the AchievementItem prefab: a sprite row with title, description, date, a 2D sprite and hidden Buttons.</summary>
	static GameObject Achievements(Transform root, GameObject menu)
	{
		GameObject screen = Screen("Achievements", root, menu);
		GameObject item = Sprite("AchievementItem", null, "achievement_locked").gameObject;
		Label("LabelTitulo", item.transform);
		Label("LabelDescricao", item.transform);
		Label("LabelData", item.transform);
		Add<UI2DSprite>("Disabled", item.transform);
		Go("Buttons", item.transform, false);
		Engine.RegisterPrefab("AchievementItem", item);
		Add<AchievementCreate>("List", screen.transform).prefab = item;
		return screen;
	}

	/// <summary>One card list a world (BootCamp, Pirates, Medieval), each with its Atlas, filled from the WikiCard prefab.</summary>
	static GameObject Wiki(Transform root, GameObject menu)
	{
		GameObject screen = Screen("Wiki", root, menu);
		screen.AddComponent<WikiControl>();
		GameObject card = Add<UIWidget>("WikiCard").gameObject;
		Sprite("SpriteEnemy", card.transform, "");
		Label("LabelTitulo", card.transform);
		Label("LabelSubTitulo", card.transform);
		Label("LabelDescricao", card.transform);
		foreach (string stat in new[] { "Speed", "Toughness" })
		{
			Transform label = Sprite("Label" + stat, card.transform, "wiki_" + stat.ToLowerInvariant()).transform;
			for (int i = 1; i <= 3; i++) Sprite("ON", Go("Star" + i, label).transform, "star_on");
		}
		Engine.RegisterPrefab("WikiCard", card);
		foreach (string world in new[] { "BootCamp", "Pirates", "Medieval" })
		{
			WikiDisplay display = Add<WikiDisplay>(world, screen.transform);
			display.prefab = card;
			Add<UIAtlas>("Atlas", display.transform);
		}
		return screen;
	}

	/// <summary>Pages Tela_01..Tela_04 with Next, Prev, and Play to the level select.</summary>
	static GameObject Tutorial(Transform root, GameObject menu)
	{
		GameObject screen = Screen("Tutorial", root, menu);
		TutorialScreen tutorial = screen.AddComponent<TutorialScreen>();
		tutorial.telas = Go("Telas", screen.transform).transform;
		for (int i = 1; i <= 4; i++) Sprite("Tela_0" + i, tutorial.telas, "tutorial_0" + i, false);
		tutorial.next = Button("Next", screen.transform, tutorial, "NextScreen").gameObject;
		tutorial.prev = Button("Prev", screen.transform, tutorial, "PrevScreen").gameObject;
		Transform levelSelect = root.FindChild("LevelSelect");
		tutorial.play = SwapButton("Play", screen.transform, screen, levelSelect != null ? levelSelect.gameObject : menu).gameObject;
		return screen;
	}

	/// <summary>The packs sit two levels under the screen; each fills the confirmation, whose Back returns to the packs.</summary>
	static GameObject GetMoreCoins(Transform root, GameObject menu)
	{
		GameObject screen = Screen("GetMoreCoins", root, menu);
		GameObject confirmation = Screen("BuyingConfirmation", root, screen);
		Label("Titulo", confirmation.transform);
		GetMoreCoinsScreen packs = Add<GetMoreCoinsScreen>("Packs", Go("Panel", screen.transform).transform);
		packs.bcs = confirmation.AddComponent<BuyingConfirmationScreen>();
		Button("Coins1000", packs.transform, packs, "buy1kCoins");
		Button("Coins5000", packs.transform, packs, "buy5kCoins");
		Button("Coins15000", packs.transform, packs, "buy15kCoins");
		Button("LastResort5", packs.transform, packs, "buy5lr");
		Button("LastResort15", packs.transform, packs, "buy15lr");
		return screen;
	}
}
