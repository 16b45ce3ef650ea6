// The in-game store that opens between waves, as the level scenes hold it.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The store's panels are laid out in NGUI pixels (the upgrade buttons move and size themselves in pixels), this many world units a pixel.</summary>
	const float StorePixel = 0.005f;

	/// <summary>
	/// The store (StoreInit) in front of the head: FirstScreen (its ResetGO closes both panels, their pop-ups shut and
	/// their grids shown, each time it shows) with the Cannons and PowerUps tabs and Play, which leaves
	/// the store through the GO banner (its LabelDisappearRoutine unpauses, and the wave loop goes on); each panel
	/// goes back to FirstScreen. Every button has a collider on the UI layer, so the gaze can hover and click it.
	/// </summary>
	static GameObject Store(Transform ui)
	{
		GameObject store = Go("Store", ui, false);
		store.transform.position = new Vector3(0, 3.4f, 6f);	// where the crosshair's ray (0.6 under the eye at 0,4,0) looks ahead
		GameObject first = Go("FirstScreen", store.transform, false);
		first.AddComponent<ResetGO>();
		first.transform.localScale = Vector3.one * StorePixel;
		store.AddComponent<StoreInit>();
		Label("Coins", store.transform).gameObject.AddComponent<Coins>();

		// the cannon stats the store's scripts read from the object tagged global_variables: base levels, then the
		// levels upgrades can reach (upgrades[0], upgrades[1]), by the cannon's number in the store list
		GameObject global = ui.parent.FindChild("GlobalVariables").gameObject;
		global.tag = "global_variables";
		string[] ids = StoreInfo.Get().cannonInfo.items.Values.Select(i => i.id).ToArray();
		global.AddComponent<Cannons>().cannons = ids.Select((id, n) =>
		{
			Cannons.cProperties c = new Cannons.cProperties { name = id, feature = "" };
			int start = 1 + n / 10;
			c.upgrades[0] = new Cannons.cProperties.cAttributes { strenght = start, speed = start, critical = start };
			c.upgrades[1] = new Cannons.cProperties.cAttributes { strenght = 5, speed = 5, critical = 5 };
			return c;
		}).ToArray();

		GameObject cannons = StoreCannons(store.transform, first, ids);
		GameObject powerUps = StorePowerUps(store.transform, first);
		Tap(SwapButton("Cannons", first.transform, first, cannons).transform, -300, 100, 300, 150);
		Tap(SwapButton("PowerUps", first.transform, first, powerUps).transform, 300, 100, 300, 150);
		Tap(SwapButton("Play", first.transform, store, ui.FindChild("Labels/GO").gameObject).transform, 0, -200, 300, 150);
		return store;
	}

	/// <summary>A gazeable place on a store panel, in pixels.</summary>
	static Transform Tap(Transform t, float x, float y, float w, float h)
	{
		t.gameObject.layer = UILayer;
		t.localPosition = new Vector3(x, y, 0);
		t.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, h, 100);
		return t;
	}

	/// <summary>An inactive store panel, in pixels, with its Back button to FirstScreen.</summary>
	static GameObject StorePanel(string name, Transform store, GameObject first)
	{
		GameObject panel = Go(name, store, false);
		panel.transform.localScale = Vector3.one * StorePixel;
		Tap(SwapButton("Back", panel.transform, panel, first).transform, 0, -450, 200, 100);
		return panel;
	}

	/// <summary>A notice (a label and OK, which goes back to the grid) that a refused purchase shows.</summary>
	static Transform Notice(Transform panel, GameObject grid)
	{
		GameObject notice = Go("Notice", panel, false);
		Label("Label", notice.transform);
		Tap(SwapButton("OK", notice.transform, notice, grid).transform, 0, -150, 200, 100);
		return notice.transform;
	}

	/// <summary>
	/// The cannon grid (CannonsStore, tiles named after the ids, ten a line), the pop-up a tile opens (PopUpCannons)
	/// with the stars of each stat, its upgrade buttons (UpgradeCannon) and Select, the locked pop-up, and the notice.
	/// </summary>
	static GameObject StoreCannons(Transform store, GameObject first, string[] ids)
	{
		GameObject panel = StorePanel("Cannons", store, first);
		Transform all = Go("AllCannons", panel.transform).transform;
		for (int n = 0; n < ids.Length; n++)
		{
			Transform line = all.FindChild(n < 10 ? "FirstLine" : "SecondLine") ?? Go(n < 10 ? "FirstLine" : "SecondLine", all).transform;
			Transform tile = Tap(Sprite(char.ToUpper(ids[n][0]) + ids[n].Substring(1), line, "cannon_bg").transform, -900 + 200 * (n % 10), n < 10 ? 150 : -150, 180, 180);
			tile.gameObject.AddComponent<StoreButton>();
			Sprite("CannonImage", tile, ids[n]);
			Sprite("Locker", tile, "locker");
		}
		panel.AddComponent<CannonsStore>();
		panel.AddComponent<PopUpCannons>();

		GameObject popup = Go("PopUp", panel.transform, false);
		Transform layout = Go("Layout", popup.transform).transform;
		Transform images = Go("Images", layout).transform;
		Sprite("BackGround", images, "background");
		Sprite("CannonImage", images, "").transform.localPosition = new Vector3(-600, 100, 0);
		Transform labels = Go("Labels", layout).transform;
		Label("Name", labels);
		Label("Description", labels);
		Transform buttons = Go("Buttons", layout).transform;
		Transform notice = Notice(panel.transform, all.gameObject);
		string[] stats = { "Strenght", "Speed", "Critical" };
		for (int s = 0; s < 3; s++)
		{
			Transform stars = Go("Stars", Go(stats[s], popup.transform).transform).transform;
			for (int i = 1; i <= 5; i++) Sprite("" + i, stars, "star_off_upgrade").transform.localPosition = new Vector3(250 + 90 * i, 240 - 240 * s, 0);
			UpgradeCannon upgrade = Tap(Sprite("Upgrade" + stats[s], buttons, "upgrade_1").transform, 859, 240 - 240 * s, 319, 210).gameObject.AddComponent<UpgradeCannon>();
			Label("Price", upgrade.transform);
			upgrade.stars = stars;
			upgrade.Notificator = notice;
		}
		Sprite("Locker", buttons, "locker");
		Tap(Button("Select", buttons, panel.GetComponent<PopUpCannons>(), "SelectCannons").transform, -600, -200, 300, 120);
		Tap(SwapButton("Back", buttons, popup, all.gameObject).transform, -450, -350, 200, 100);

		GameObject locked = Go("PopUpLocked", panel.transform, false);
		Sprite("CannonImage", Go("Images", locked.transform).transform, "");
		Transform lockedLabels = Go("Labels", locked.transform).transform;
		Label("Name", lockedLabels);
		Label("Description", lockedLabels);
		Tap(SwapButton("Back", locked.transform, locked, all.gameObject).transform, -450, -350, 200, 100);
		return panel;
	}

	/// <summary>
	/// The power-up grid (tiles named after the ids), the pop-up a tile opens (PopUpPowerUps) with Buy (BuyPowerUp),
	/// the slots box (PowerUpsBox; its Slot tile offers one more slot), and the notice.
	/// </summary>
	static GameObject StorePowerUps(Transform store, GameObject first)
	{
		GameObject panel = StorePanel("PowerUps", store, first);
		panel.AddComponent<PopUpPowerUps>();
		Transform all = Go("AllPowerUps", panel.transform).transform;
		Transform line = Go("Line", all).transform;
		string[] ids = StoreInfo.Get().powerupInfo.items.Keys.Where(id => id != "powerup_slot").ToArray();
		for (int n = 0; n < ids.Length; n++)
			Tap(Sprite(char.ToUpper(ids[n][0]) + ids[n].Substring(1), line, ids[n]).transform, -700 + 200 * n, 150, 180, 180).gameObject.AddComponent<StoreButton>();

		GameObject popup = Go("PopUp", panel.transform, false);
		Sprite("PowerUpImage", Go("Images", popup.transform).transform, "").transform.localPosition = new Vector3(-600, 100, 0);
		Transform labels = Go("Labels", popup.transform).transform;
		Label("Name", labels);
		Label("Description", labels);
		Transform buttons = Go("Buttons", popup.transform).transform;
		BuyPowerUp buy = Tap(Sprite("Buy", buttons, "button_buy").transform, 300, -100, 300, 150).gameObject.AddComponent<BuyPowerUp>();
		Label("Price", buy.transform);
		buy.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(buy, "BuyPWorSlots"));
		buy.fullSlot = buy.gameObject.AddComponent<UIPlaySound>();
		buy.Notificator = Notice(panel.transform, all.gameObject);
		Tap(SwapButton("Back", buttons, popup, all.gameObject).transform, -450, -350, 200, 100);

		GameObject box = Go("PowerUpBox", panel.transform);
		for (int i = 1; i <= GameControl.MAX_POWERUP_SLOTS; i++)
			Sprite("PowerUp", Go("" + i, box.transform, i <= 3).transform, "").transform.parent.localPosition = new Vector3(-450 + 150 * i, -250, 0);
		Tap(Sprite("Slot", box.transform, "powerup_slot").transform, 450, -250, 140, 140).gameObject.AddComponent<StoreButton>();
		box.AddComponent<PowerUpsBox>();
		return panel;
	}
}
