/*
 * Each test drives a HostRun through a script of waits, clicks, aiming and key presses, then
 * checks the text that `show` prints and the saved prefs. Two `Run` calls on the same host act as
 * a restart: the second one only sees what the first one stored. Seeded prefs put counters just
 * short of their targets, so a single hit or a single match is enough to complete objectives.
 */
using Xunit;

// Missions: the theme's tracker counts play, pops its notification and keeps progress; a new level pays its reward.
public class MissionsTests
{
	/// <summary>
	/// Starts a match, aims, fires once, and waits a moment so the hit is counted before the script
	/// ends.
	/// </summary>
	const string Headshot = "wait 2;click Buttons/Play;wait 10;look 15 -3;key Space;wait 0.3";

	[Fact]
	public void AHeadshotCompletesTwoBootCampObjectivesWithANotificationKeptAfterARestart()
	{
		// Unfinished progress is kept by OnApplicationQuit in each theme's tracker.
		foreach (string[] level in new[] { new[] { "default", "Hit runners in the head 5 times (4 left)" },
			new[] { "pirates", "Score 10000 points (9990 left)" }, new[] { "medieval", "Hit runners in the head 20 times (19 left)" } })
			using (HostRun host = new HostRun())
			{
				host.Run(Headshot, level[0]);
				// The second run only shows the missions screen, so each count being one below its
				// target proves the single hit from the first run survived the restart.
				Assert.Contains(level[1], host.Run("wait 2;show", level[0]));
			}

		// Headshots start one below their target of 5 and the score five points below 500, so the
		// one shot in `Headshot` completes both objectives.
		using (HostRun host = new HostRun("ProgressScoreNoneBC=495", "ProgressEnemyHitHeadNoneBC=4"))
		{
			// The notification is expected in the same run that completed the objectives.
			Assert.Contains("Notification [notification]", host.Run(Headshot + ";show", "default"));
			string missions = host.Run("wait 2;show", "default");
			Assert.Contains("1: Score 500 points\n", missions);
			Assert.Contains("2: Hit runners in the head 5 times\n", missions);
			Assert.Contains("3: Knock down 15 runners (", missions);
			Assert.Contains("2 [indicador_missions_verde]", missions);
			// After the restart the objectives stay complete, but the notification is not shown
			// again.
			Assert.DoesNotContain("Notification", missions);
		}
	}

	[Fact]
	public void TheLastObjectiveOfAMissionRaisesTheLevelAndTheRewardIsPaidOnce()
	{
		// The mission counters are seeded near their targets, so a 60-second match finishes the
		// mission and raises the level from 2 to 3.
		using (HostRun host = new HostRun("CurrentMissionIndexBC=2", "ProgressTankTriggerHitNoneBC=5", "ProgressPowerupUseCHICKENNoneBC=3",
			"ProgressMatchNoneBC=9", "MissionsCompletedTotal=2", "MissionsCompletedBC=2", "coinBalance=0"))
		{
			// Each `show` output starts with "scene: ", so index 1 is the screen after the match
			// and index 2 is the screen after Continue.
			string[] screens = host.Run("click Buttons/Play;wait 60;show;click Continue;wait 5;show", "default").Split("scene: ");
			Assert.Contains("Title: You reached level 3!", screens[1]);
			// The reward label is matched with a literal backslash-n, as it appears in the text
			// dump.
			Assert.Contains("Reward: 500\\ncoins", screens[1]);
			Assert.Contains("PlayAgain [button_playagain]", screens[2]);
			Assert.DoesNotContain("Title:", screens[2]);
			// The balance starts at 0, so exactly 500 means the reward was paid once.
			Assert.Contains("coinBalance=500\n", host.Prefs);
			Assert.Contains("MissionsCompletedTotal=3\n", host.Prefs);
			Assert.Contains("NeedShowNewLevel=0\n", host.Prefs);
		}
	}
}
