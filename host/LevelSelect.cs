// The main menu's level-select screen, built as the scene holds it.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The carousel of theme cards (UICenterOnChild with VectorPosition over BootCamp, Pirates, Medieval),
	/// the arrows and Play (ButtonJogar, the name buttonArrow dims) beside each other, and the
	/// not-enough-coins pop-up the cards open.
	/// </summary>
	static GameObject LevelSelect(Transform root, GameObject menu)
	{
		GameObject screen = Screen("LevelSelect", root, menu);
		Label("Coins", screen.transform).gameObject.AddComponent<Coins>();

		NotEnoughCoinsScreen nec = Add<NotEnoughCoinsScreen>("NotEnoughCoins", screen.transform, false);
		Label("Text", nec.transform);
		sceneController close = Add<sceneController>("CloseHide", nec.transform);
		close.oldGO = nec.gameObject;
		Button("Close", nec.transform, close, "deactivateGO");

		GameObject levels = Go("Levels", screen.transform);
		levels.AddComponent<UICenterOnChild>();
		VectorPosition position = levels.AddComponent<VectorPosition>();
		position.levelDisplayChild = new[] { Card("BootCamp", levels.transform, nec), Card("Pirates", levels.transform, nec), Card("Medieval", levels.transform, nec) };

		Transform controls = Go("Controls", screen.transform).transform;
		Arrow("ArrowLeft", controls, false);
		Arrow("ArrowRight", controls, true);
		Button("ButtonJogar", controls, position.levelDisplayChild[0].GetComponent<LevelSelectScreen>(), "PlayLevel");
		return screen;
	}

	/// <summary>A theme card: its title, its description, and the lock with the buy button over it.</summary>
	static Transform Card(string name, Transform parent, NotEnoughCoinsScreen nec)
	{
		GameObject card = Go(name, parent);
		Label("Title", card.transform).gameObject.AddComponent<getLabel>().s = "LEVEL_SELECT_" + name.ToUpperInvariant();
		Label("Description", card.transform);
		LevelSelectScreen level = card.AddComponent<LevelSelectScreen>();
		level.nec = nec;
		Transform locker = Sprite("LevelLocker", card.transform, "level_locker").transform;
		Button("Buy", locker, level, "buyLevel");
		return card.transform;
	}

	static void Arrow(string name, Transform parent, bool right)
	{
		UIButton button = Button(name, parent, null, null);
		buttonArrow arrow = button.gameObject.AddComponent<buttonArrow>();
		arrow.direita = right;
		button.onClick.Add(new EventDelegate(arrow, "Click"));
	}
}
