/*
 * Runs the host over a fresh prefs file per test and reads its printed screens: Options toggles
 * persist over a restart, About buttons print OpenURL lines, achievements and wiki cards show
 * their state, the tutorial steps through its pages, and each coin pack opens its own
 * confirmation.
 */
using System;
using System.Linq;
using Xunit;

// The main menu's screens, opened and used as a player would.
public class MenuScreensTests
{
	/// <summary>What the host printed for each show, in order.</summary>
	static string[] Screens(string output) { return output.Split("scene: ").Skip(1).ToArray(); }

	/// <summary>One wiki card's lines, from its enemy sprite to the next card.</summary>
	static string Card(string screen, string enemy)
	{
		// The + 1 starts just past the found marker so the next IndexOf finds the following card;
		// an enemy not on screen gives -1 + 1 = 0, so Card returns the text before the first card.
		string card = screen.Substring(screen.IndexOf("SpriteEnemy [" + enemy + "]") + 1);
		int next = card.IndexOf("SpriteEnemy [");
		return next < 0 ? card : card.Substring(0, next);
	}

	[Fact]
	public void OptionsToggleIsSavedAndStillCheckedAfterARestart()
	{
		using (HostRun host = new HostRun())
		{
			string[] first = Screens(host.Run("wait 3;click Buttons/Options;show;click MusicToggle;show"));
			// Unchecked at first, the toggle shows a Checkmark after one click, and the test
			// expects enableMusic=0 to be saved with it.
			Assert.DoesNotContain("Checkmark", first[0]);
			Assert.Contains("MusicToggle [button_musictoggle]\n  Checkmark [checkmark]", first[1]);
			Assert.Contains("enableMusic=0", host.Prefs);

			// A second Run is a new process reading the same prefs file, so the checkmark must
			// come from saved prefs.
			string restarted = Screens(host.Run("wait 3;click Buttons/Options;show"))[0];
			Assert.Contains("SoundToggle [button_soundtoggle]\n  MusicToggle [button_musictoggle]\n  Checkmark [checkmark]", restarted);
		}
	}

	[Fact]
	public void AboutButtonsOpenTheLocalizedAddresses()
	{
		using (HostRun host = new HostRun())
		{
			string output = host.Run("wait 3;click Buttons/About;click EULA;click Privacy;click Terms");
			Assert.Contains("OpenURL https://example.com/eula\nOpenURL https://example.com/privacy\nOpenURL https://example.com/terms\n", output);
		}
	}

	[Fact]
	public void AchievementsListMarksTheCompletedOneWithItsDateInTheSystemLanguage()
	{
		string ticks = new DateTime(2024, 3, 5).Ticks.ToString();
		using (HostRun host = new HostRun("achievementCompleted_HatTrick=1", "achievementTick_HatTrick=" + ticks))
		{
			string english = host.Run("wait 3;click Buttons/Achievements;show");
			// Split yields one more piece than there are markers, so subtracting one counts the 24
			// achievement items.
			Assert.Equal(24, english.Split("AchievementItem(Clone) [").Length - 1);
			// Under en_US the saved ticks print as month/day/year without padding, and under pt_BR
			// as zero-padded day/month/year; a locked item prints an empty LabelData.
			Assert.Contains("AchievementItem(Clone) [hat_trick]\n  LabelTitulo: Hat Trick\n  LabelDescricao: Knock down three runners with one shot.\n  LabelData: 3/5/2024\n", english);
			Assert.Contains("AchievementItem(Clone) [achievement_locked]\n  LabelTitulo: Home Run\n  LabelDescricao: Punch a runner off the bridge.\n  LabelData: \n", english);
			Assert.Contains("LabelData: 05/03/2024", host.Run("wait 3;click Buttons/Achievements;show", lang: "pt_BR.UTF-8"));
		}
	}

	[Fact]
	public void WikiShowsMetRunnersWithStarsAndLockedOnesWithTheirWorld()
	{
		using (HostRun host = new HostRun("shownEnemyTip_NormalEnemy=1"))
		{
			string wiki = Screens(host.Run("wait 3;click Buttons/Wiki;show"))[0];
			Assert.Equal(37, wiki.Split("SpriteEnemy [").Length - 1);
			string met = Card(wiki, "NormalEnemy");
			Assert.Contains("LabelTitulo: Recruit\n  LabelSubTitulo: Cursor communis\n  LabelDescricao: The most common runner.", met);
			Assert.Contains("LabelSpeed [wiki_speed]\n  ON [star_on]\n  ON [star_on]\n  LabelToughness [wiki_toughness]\n  ON [star_on]\n", met);
			Assert.Contains("LabelTitulo: Unknown runner", Card(wiki, "FatEnemy"));
			Assert.DoesNotContain("star_on", Card(wiki, "FatEnemy"));
			// The doubled backslash makes the test expect a literal backslash and n in the printed
			// label, not a line break.
			Assert.Contains("It appears in:\\nPirates", Card(wiki, "GirlPirate"));
			Assert.Contains("It appears in:\\nMedieval", Card(wiki, "WhelpMedieval"));
		}
	}

	[Fact]
	public void TutorialPrevOnTheFirstPageChangesNothingAndNextReachesPlay()
	{
		using (HostRun host = new HostRun())
		{
			string output = host.Run("wait 3;click Buttons/Tutorial;click Prev;show;click Next;click Next;click Next;show");
			// Prev is inactive on the first page, so its click only prints a notice; three Next
			// clicks reach page 4, where Play appears.
			Assert.Contains("no active object: Prev", output);
			string[] screens = Screens(output);
			Assert.Contains("Tela_01 [tutorial_01]\n  Next [button_next]\n", screens[0]);
			Assert.Contains("Tela_04 [tutorial_04]\n  Prev [button_prev]\n  Play [button_play]\n", screens[1]);
		}
	}

	[Fact]
	public void EachCoinPackFillsTheConfirmationAfresh()
	{
		using (HostRun host = new HostRun())
		{
			string[] screens = Screens(host.Run("wait 3;click Buttons/GetMoreCoins;click Coins1000;show;click Back;click LastResort15;show"));
			Assert.Contains("Titulo: Buy 1000 coins for $0.99?", screens[0]);
			Assert.Contains("Titulo: Buy 15 Last Resorts for $1.99?", screens[1]);
			// After Back, the second pack's confirmation is filled anew and keeps no trace of
			// Coins1000.
			Assert.DoesNotContain("Coins1000", screens[1]);
		}
	}
}
