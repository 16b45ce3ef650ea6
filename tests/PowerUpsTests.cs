using Xunit;

// Power-ups in the BootCamp level: coins, the queue and its HUD slots, crates with timed and instant power-ups.
public class PowerUpsTests
{
	// three shots across the spawn width, at the height where the first coin hovers or the first crate hangs
	static string Sweep(int pitch) { return string.Format("look -7.8 {0};key Space;wait 0.1;look 0 {0};key Space;wait 0.1;look 7.8 {0};key Space", pitch); }
	const string Play = "wait 2;click Buttons/Play;";

	[Fact]
	public void AShotCoinIsQueuedKeptForTheNextMatchAndFiredAtAWalker()
	{
		using (HostRun host = new HostRun())
		{
			Assert.Contains("PowerUp [chicken]", host.Run(Play + "wait 11;" + Sweep(5) + ";wait 1;show", "default"));
			Assert.Contains("powerupQueue0=chicken", host.Prefs);
			string[] screens = host.Run(Play + "wait 10;show;look 0 -10;key JoystickButton1;wait 4;show", "default").Split("scene: ");
			Assert.Contains("PowerUp [chicken]", screens[1]);
			Assert.DoesNotContain("PowerUp [chicken]", screens[2]);
			Assert.DoesNotContain("Label: 000000", screens[2]);
		}
	}

	[Fact]
	public void ASwipeFiresTheQueuedExtraLife()
	{
		using (HostRun host = new HostRun("powerupQueue0=extra_life"))
		{
			string screen = host.Run(Play + "wait 1;mouse 100 100;down;mouse 400 100;up;show", "default");
			Assert.Contains("Label: 4", screen);
			Assert.DoesNotContain("PowerUp [extra_life]", screen);
			Assert.Contains("powerupQueue0=\n", host.Prefs);
		}
	}

	[Fact]
	public void TheTenthUseOfAPowerUpAcquiresTheNextItemAndQueuesIt()
	{
		using (HostRun host = new HostRun("powerupQueue0=chicken_squad", "powerUpUsechicken_squad=9"))
		{
			Assert.Contains("PowerUp [extra_life]", host.Run(Play + "wait 1;mouse 100 100;down;mouse 400 100;up;show", "default"));
			Assert.Contains("powerUpUsechicken_squad=10\n", host.Prefs);
			Assert.Contains("itemAcquiredextra_life=1\n", host.Prefs);
			Assert.Contains("powerupQueue0=extra_life\n", host.Prefs);
		}
	}

	[Fact]
	public void ACratesTimedPowerUpShowsUntilItRunsOut()
	{
		using (HostRun host = new HostRun())
		{
			// the seed's first crate holds small enemies
			string[] screens = host.Run(Play + "wait 14.3;" + Sweep(20) + ";wait 0.5;show;wait 16;show", "default").Split("scene: ");
			Assert.Contains("Sprite [small_enemies]", screens[1]);
			Assert.Contains("Description: Small Enemies", screens[1]);
			Assert.DoesNotContain("Small Enemies", screens[2]);
		}
	}

	[Fact]
	public void ACratesExtraLifeComesAtOnce()
	{
		using (HostRun host = new HostRun())
		{
			// the seed's first crate holds an extra life
			host.Env["RANDOM_SEED"] = "8";
			string screen = host.Run(Play + "wait 14.3;" + Sweep(20) + ";wait 0.5;show", "default");
			Assert.Contains("Sprite [extra_life]", screen);
			Assert.Contains("Label: 4", screen);
			Assert.DoesNotContain("PowerUp [extra_life]", screen);
		}
	}
}
