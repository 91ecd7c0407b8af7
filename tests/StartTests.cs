/*
 * Checks that the intro scene waits without signing in, then signs in and opens the home scene
 * with its Play label.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroWaitsSignsInAndOpensHome()
	{
		Play.Fresh();
		string before = Play.Run("CIScenePortrait", "wait 2.4", "show");
		Assert.Contains("== CIScenePortrait", before);
		Assert.DoesNotContain("Login OK", before);

		// Brings the total wait to 3 seconds.
		string after = Play.Then("wait 0.6", "show");
		Assert.Contains("Login OK", after);
		Assert.Contains("== HomeScenePortrait", after);
		Assert.Contains("Play/Label: Play", after);
	}
}
