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
