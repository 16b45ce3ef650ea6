/*
 * Drives the level-select screen through the host: buying themes against a seeded balance,
 * checking the saved unlock keys, and stepping the carousel to see which scene Play loads or
 * whether it stays on the menu.
 */
using System.Text.RegularExpressions;
using Xunit;

// The level-select screen of the main menu: buying a theme, and the carousel choosing what Play loads.
public class LevelSelectTests
{
	[Fact]
	public void BuyingPiratesUnlocksItAndMedievalThenShowsTheShortfall()
	{
		using (HostRun host = new HostRun("coinBalance=3000"))
		{
			string[] screens = host.Run("wait 3;click Buttons/Play;click Pirates/LevelLocker/Buy;show;click Medieval/LevelLocker/Buy;show").Split("scene: ");
			// From 3000 coins, 500 left puts Pirates at 2500, and a shortfall of 2000 on 500 coins
			// puts Medieval at 2500 too.
			Assert.Contains("Coins: 500", screens[1]);
			Assert.Contains("Description: A pirate bay with sharks and a giant octopus.", screens[1]);
			Assert.Single(Regex.Matches(screens[1], "LevelLocker"));
			Assert.Contains("Coins: 500", screens[2]);
			Assert.Contains("Text: Not enough coins. You need 2000 more.", screens[2]);
			Assert.Contains("unlockLevel_pirates=1", host.Prefs);
			Assert.DoesNotContain("unlockLevel_medieval", host.Prefs);
		}
	}

	[Fact]
	public void PlayIsDimmedOnALockedThemeAndLoadsTheSelectedOne()
	{
		using (HostRun host = new HostRun())
		{
			// The carousel opens on the first theme with no ArrowLeft; one step right reaches a
			// theme still locked here, so ButtonJogar stays on MainMenu, and stepping back loads
			// default with LevelSelected=0 saved.
			string[] screens = host.Run("wait 3;click Buttons/Play;show;click ArrowRight;click ButtonJogar;show;click ArrowLeft;click ButtonJogar;show").Split("scene: ");
			Assert.DoesNotContain("ArrowLeft [", screens[1]);
			Assert.StartsWith("MainMenu", screens[2]);
			Assert.Contains("ArrowLeft [", screens[2]);
			Assert.StartsWith("default", screens[3]);
			Assert.Contains("LevelSelected=0", host.Prefs);
		}
		using (HostRun host = new HostRun("unlockLevel_pirates=1", "unlockLevel_medieval=1"))
		{
			Assert.Contains("scene: pirates", host.Run("wait 3;click Buttons/Play;click ArrowRight;click ButtonJogar;wait 1;show"));
			Assert.Contains("scene: medieval", host.Run("wait 3;click Buttons/Play;click ArrowRight;click ArrowRight;click ButtonJogar;wait 1;show"));
		}
	}
}
