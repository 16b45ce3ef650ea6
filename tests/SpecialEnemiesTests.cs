/*
 * Each test sets WAVE_ENEMY on a fresh host, starts the default theme, aims after a delay, fires
 * once and prints the screen a second later.
 */
using Xunit;

// BootCamp's special enemies, each kind alone in the waves (WAVE_ENEMY); the first one spawns three seconds after Play.
public class SpecialEnemiesTests
{
	const string Start = "wait 2;click Buttons/Play;";

	static string Shoot(HostRun host, string enemy, string shot)
	{
		host.Env["WAVE_ENEMY"] = enemy;
		// The one-second wait lets the shot land before `show` runs.
		return host.Run(Start + shot + ";key Space;wait 1;show", "default");
	}

	[Fact]
	public void AHitOnTheTreasureRunnerPaysCoinsAndDoesNotKillIt()
	{
		using (HostRun host = new HostRun())
		{
			Assert.Contains("Label: 000010", Shoot(host, "TreasureGuy", "wait 8;look 29.3 -5"));
			// The shot also adds coins to the stored balance, and the runner is not killed.
			Assert.Contains("coinBalance=4", host.Prefs);
		}
	}

	[Fact]
	public void TheToughGuySurvivesOneHitWithTwoOfThreeLives()
	{
		using (HostRun host = new HostRun())
		{
			string screen = Shoot(host, "ToughGuy", "wait 10;look 25 -5");
			Assert.Contains("[laranja]", screen);
			// The score stays at zero because the enemy survives the hit.
			Assert.Contains("Label: 000000", screen);
		}
	}

	[Fact]
	public void OneHitKillsTheParachutistInTheAir()
	{
		using (HostRun host = new HostRun())
			Assert.Contains("Label: 000010", Shoot(host, "ToughParachuteGuy", "wait 4.5;look 19.6 27"));
	}
}
