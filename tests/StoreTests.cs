using System.Linq;
using Xunit;

/// <summary>
/// One match to the store after the third wave: the player opens the cannons by gaze at their tab's outer edge (reached
/// once the store has grown to full width), equips the Hot Rod, buys it a speed level by gaze, buys a
/// chicken and a fourth slot, is refused a fifth, then leaves the store and fires at the next wave.
/// </summary>
public class StoreVisit
{
	public readonly string[] Screens;
	public readonly string Prefs;

	public StoreVisit()
	{
		using (HostRun host = new HostRun("coinBalance=2150", "extraLivesBalance=30", "MissionsCompletedTotal=3"))
		{
			Screens = host.Run("wait 2;click Buttons/Play;wait 160;look -20.5 4.8;down;up;click Hotrod;click Select;look 35.6 0;down;up;show;"
				+ "look 0 0;click Buttons/Back;click Cannons/Back;click FirstScreen/PowerUps;click Chicken;click Buy;click Buttons/Back;show;"
				+ "click Slot;click Buy;show;click Slot;click Buy;show;click OK;click PowerUps/Back;click FirstScreen/Play;look 0 -6;wait 4;"
				+ string.Concat(Enumerable.Repeat("key Space;wait 1;", 16)) + "show", "default").Split("scene: ");
			Prefs = host.Prefs;
		}
	}
}

// The in-game store between waves: a purchase of each kind, and a refused one.
public class StoreTests : IClassFixture<StoreVisit>
{
	readonly StoreVisit visit;
	public StoreTests(StoreVisit visit) { this.visit = visit; }

	[Fact]
	public void ASelectedCannonIsEquippedAndFiresInTheNextWave()
	{
		Assert.Contains("BackGround [selectedCannon]", visit.Screens[1]);
		Assert.Contains("equippedCannon=hotrod", visit.Prefs);
		Assert.DoesNotContain("Label: 000000", visit.Screens[5]);
	}

	[Fact]
	public void AnUpgradeIsPaidAndRaisesTheLevelTheCannonReads()
	{
		Assert.Contains("Coins: 2050", visit.Screens[1]);
		Assert.Contains("Price: 150", visit.Screens[1]);
		Assert.Contains("cannonUpgradeLevel_speed_hotrod=1", visit.Prefs);
		Assert.Contains("speedBall=2", visit.Prefs);
		Assert.Contains("criticalHit=1", visit.Prefs);
	}

	[Fact]
	public void APowerUpIsBoughtIntoTheFirstSlot()
	{
		Assert.Contains("Coins: 1950", visit.Screens[2]);
		Assert.Contains("PowerUp [chicken]", visit.Screens[2]);
		Assert.Contains("PowerUp [chicken]", visit.Screens[5]);
		Assert.Contains("powerupQueue0=chicken", visit.Prefs);
	}

	[Fact]
	public void AFourthSlotIsBoughtAndShown()
	{
		Assert.Contains("Coins: 950", visit.Screens[3]);
		Assert.Equal(4, visit.Screens[3].Split("PowerUp [").Length - 1);
		Assert.Contains("powerupSlots=4", visit.Prefs);
	}

	[Fact]
	public void AFifthSlotWithTooFewCoinsIsRefusedWithItsNote()
	{
		Assert.Contains("Label: Not enough coins. You need 1050 more.", visit.Screens[4]);
		Assert.Contains("Coins: 950", visit.Screens[4]);
	}
}
