/*
 * Each test builds a fresh host, can set WAVE_ENEMY so the waves contain only that enemy, and
 * plays the pirates theme. Assertions read the text printed by `show`.
 */
using System.Linq;
using Xunit;

// A Pirates match: the bay's own enemies and the octopus, each wave holding one kind (WAVE_ENEMY).
public class PiratesTests
{
	const string Play = "wait 2;click Buttons/Play;";

	/// <summary>
	/// Creates a separate host for each call, so prefs and environment never carry over between
	/// tests.
	/// </summary>
	static string Run(string enemy, string commands, params string[] prefs)
	{
		using (HostRun host = new HostRun(prefs))
		{
			host.Env["WAVE_ENEMY"] = enemy;
			return host.Run(Play + commands, "pirates");
		}
	}
	/// <summary>
	/// Counts matching lines rather than occurrences, so it assumes each sprite is printed on its
	/// own line.
	/// </summary>
	static int Count(string screen, string text) { return screen.Split('\n').Count(l => l.Contains(text)); }

	[Fact]
	public void TheMissionScreenShowsThePiratesObjectives()
	{
		using (HostRun host = new HostRun())
			Assert.Contains("1: Clear 10 waves (10 left)", host.Run("wait 2;show", "pirates"));
	}

	[Fact]
	public void TheChestJumperCanBeShotOnARisenChest()
	{
		// A landed shot raises the score label from zero to 10.
		Assert.Contains("Label: 000010", Run("ChestJumperEnemy", "wait 8.6;look -6 -19;key Space;wait 0.5;show"));
	}

	[Fact]
	public void ACrossingChestJumperCostsALifeAndCelebratesBeforeItGoes()
	{
		string screen = Run("ChestJumperEnemy", "wait 13;show");
		// Two life icons are left, one fewer than at the start.
		Assert.Equal(2, Count(screen, "[life]"));
		Assert.Equal(3, Count(screen, "[fundo]"));
	}

	[Fact]
	public void TheGirlPirateCanBeShotOnTheZipline()
	{
		Assert.Contains("Label: 000010", Run("GirlPirate", "wait 11;look 1 16;key Space;wait 0.5;show"));
	}

	[Fact]
	public void TheOctopusRisesOnTheSecondWaveAndATentacleHitCounts()
	{
		// The mission index is seeded at 1. Pausing after the tentacle shot brings up the mission
		// list that the assertion reads.
		string screen = Run("TreasurePirate", "wait 34.5;look -6 -6;key Space;wait 0.5;click PauseButton;show", "CurrentMissionIndexPI=1");
		Assert.Contains("1: Hit the octopus tentacles 20 times (19 left)", screen);
	}
}
