using Xunit;

// Gaze input on the VR main menu: the crosshair follows the head, hovers a button and clicks it; the menu comes in
// front of a head turned past its window.
public class GazeTests
{
	[Fact]
	public void LookingAtPlayShowsItsLabelAndSpaceOpensTheLevelSelect()
	{
		using (HostRun host = new HostRun())
		{
			string[] screens = host.Run("wait 3;look -31 0;wait 0.1;show;key Space;wait 0.1;show", "MainMenu1").Split("scene: ");
			Assert.Contains("Label: Play", screens[1]);
			Assert.DoesNotContain("Label: Achievements", screens[1]);
			Assert.Contains("Title: Boot Camp", screens[2]);
			Assert.DoesNotContain("Label: Play", screens[2]);
			Assert.Contains("Label: About", host.Run("wait 3;look 100 0;wait 0.1;show", "MainMenu1"));
		}
	}
}
