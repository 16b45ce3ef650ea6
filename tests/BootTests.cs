/*
 * Launches the host as separate processes over seeded prefs and reads their printed screens: after
 * a three-second wait the menu must show saved coins and a level numbered from the
 * completed-missions count, worded per LANG, and each menu button must open a screen that Back
 * leaves.
 */
using System.Linq;
using Xunit;

// The start: the loading screen leads to the main menu, in the system's language, with saved progress.
public class BootTests
{
	static readonly string[] MenuButtons = { "Play", "Options", "About", "Achievements", "Wiki", "Tutorial", "GetMoreCoins" };

	[Fact]
	public void BootReachesTheMainMenuWithSavedCoinsAndLevelInEitherLanguage()
	{
		using (HostRun host = new HostRun("coinBalance=1234", "MissionsCompletedTotal=4"))
		{
			string english = host.Run("wait 3;show");
			Assert.Contains("scene: MainMenu", english);
			Assert.Contains("Coins: 1234", english);
			Assert.Contains("Level: Level 4", english);
			Assert.Contains("Level: Nível 4", host.Run("wait 3;show", lang: "pt_BR.UTF-8"));
		}
	}

	[Fact]
	public void EachMenuButtonOpensItsScreenAndBackReturns()
	{
		using (HostRun host = new HostRun())
		{
			string commands = "wait 3;" + string.Join(";", MenuButtons.Select(b => "click Buttons/" + b + ";show;click Back;show"));
			// Skip(1) drops the text before the first show; each button adds two shows, the opened
			// screen and then the menu again.
			string[] screens = host.Run(commands).Split("scene: ").Skip(1).ToArray();
			Assert.Equal(MenuButtons.Length * 2, screens.Length);
			for (int i = 0; i < MenuButtons.Length; i++)
			{
				Assert.DoesNotContain("Play [button_play]", screens[2 * i]);
				Assert.Contains("Back [button_back]", screens[2 * i]);
				Assert.Contains("Play [button_play]", screens[2 * i + 1]);
			}
		}
	}
}
