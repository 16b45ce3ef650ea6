/*
 * Plays the default scene through the host after a fixed start of two seconds on the menu, Play,
 * then ten seconds, and checks scoring, lives, pause, game over, the saved high score, restarting,
 * and wiki unlocks across runs that share one prefs file.
 */
using System.Text.RegularExpressions;
using Xunit;

// A BootCamp match: the first walker comes into the cannon's sights ten seconds after Play.
public class LevelTests
{
	const string Start = "wait 2;click Buttons/Play;wait 10;";

	[Fact]
	public void AHeadShotKillsTheWalkerScoresAndShowsItsLabel()
	{
		using (HostRun host = new HostRun())
		{
			// A head shot on the first walker is expected to give 10 points and leave 3 lives.
			string screen = host.Run(Start + "look 15 -3;key Space;wait 0.3;show", "default");
			Assert.Contains("Label: 000010", screen);
			Assert.Contains("Headshot: Headshot!", screen);
			Assert.Contains("3 [life]", screen);
		}
	}

	[Fact]
	public void PauseHoldsTheMatchUntilPlay()
	{
		using (HostRun host = new HostRun())
		{
			// Sixty paused seconds bring no game over, yet 40 s after Play resumes the match has
			// ended.
			string paused = host.Run(Start + "click PauseButton;wait 60;show", "default");
			Assert.Contains("Play [button_play]", paused);
			Assert.DoesNotContain("Game over", paused);
			Assert.Contains("Game over", host.Run(Start + "click PauseButton;wait 5;click Buttons/Play;wait 40;show", "default"));
			// a shot fired just before the pause flies on after it
			Assert.Contains("Label: 000010", host.Run(Start + "look 15 -3;key Space;click PauseButton;wait 5;click Buttons/Play;wait 3;show", "default"));
		}
	}

	[Fact]
	public void LosingEveryLifeEndsTheMatchKeepsTheHighScoreAndPlayAgainRestarts()
	{
		using (HostRun host = new HostRun())
		{
			string over = host.Run(Start + "look 15 -3;key Space;wait 150;show", "default");
			Assert.Contains("Score: 10", over);
			Assert.Contains("FirstScore: 000010", over);
			Assert.Matches(new Regex("HighScore_01_[0-9]+=10"), host.Prefs);
			Assert.Contains("GO: Go!", host.Run(Start + "wait 150;click PlayAgain;wait 1;show", "default"));
		}
	}

	[Fact]
	public void MeetingAWalkerUnlocksItsWikiCard()
	{
		using (HostRun host = new HostRun())
		{
			Assert.DoesNotContain("LabelTitulo: Recruit", host.Run("wait 3;click Buttons/Wiki;show"));
			// This run only has to last into the match; the met walker is saved to the shared
			// prefs file that the next process reads.
			host.Run("wait 2;click Buttons/Play;wait 5", "default");
			Assert.Contains("LabelTitulo: Recruit", host.Run("wait 3;click Buttons/Wiki;show"));
		}
	}
}
