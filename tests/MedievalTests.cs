using System.Linq;
using Xunit;

// A Medieval match: the mage swoops in along the line of sight from the wave's start (2 s after Play) and then circles
// behind the bridge; a pixie dashes from the castle gate and hovers at its first point.
public class MedievalTests
{
	const string Start = "wait 2;click Buttons/Play;";

	[Fact]
	public void TheMissionsAreMedievalOnesAndOnlyABallReachingTheMageCountsAsAHit()
	{
		using (HostRun host = new HostRun("CurrentMissionIndexME=2"))
		{
			string missed = host.Run(Start + "wait 8;click PauseButton;show", "medieval");
			Assert.Contains("3: Hit the evil mage 20 times (20 left)", missed);
			Assert.Contains("shownEnemyTip_EvilMageMedieval=1", host.Prefs);
			Assert.Contains("shownEnemyTip_WhelpMedieval=1", host.Prefs);
			string hit = host.Run(Start + "wait 4;look 21 13;key Space;wait 1;click PauseButton;show", "medieval");
			Assert.Contains("3: Hit the evil mage 20 times (19 left)", hit);
			// a hit stuns it for six seconds, also when it comes in a cast: a third ball finds it where the second stopped it
			string stunned = host.Run(Start + "wait 7.5;look 18.4 12.8;key Space;wait 8.5;look 17 12.6;key Space;wait 4.5;key Space;wait 1;click PauseButton;show", "medieval");
			Assert.Contains("3: Hit the evil mage 20 times (16 left)", stunned);
		}
	}

	[Fact]
	public void APooledBallReusedForASecondKillIsNoDoubleHit()
	{
		using (HostRun host = new HostRun("CurrentMissionIndexME=5", "equippedCannon=hotrod", "criticalHit=5"))
		{
			// with the seed, after five shots in the air, one critical ball kills a walker at 11.6 s, returns at once
			// to the pool and kills the next walker at 14.8 s
			string screen = host.Run(Start + "wait 1;look 0 40;" + string.Concat(Enumerable.Repeat("key Space;wait 0.2;", 5)) + "wait 5;look 20 -3;"
				+ string.Concat(Enumerable.Repeat("key Space;wait 0.5;", 20)) + "click PauseButton;show", "medieval");
			Assert.Contains("2: Knock down two runners with one shot 20 times (20 left)", screen);
		}
	}

	[Fact]
	public void APixieInTheWavesCanBeShotDown()
	{
		using (HostRun host = new HostRun())
		{
			host.Env["WAVE_ENEMY"] = "PixieMedieval";
			Assert.Contains("Label: 000010", host.Run(Start + "wait 4;look 51.8 6;key Space;wait 0.5;show", "medieval"));
		}
	}
}
