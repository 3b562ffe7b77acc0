/*
 * The splash shows first, then after four seconds gives way to a menu showing coins.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashLeadsToMainMenuWithCoins()
	{
		Assert.Contains("splash", Show("wait 0.1"));
		GSApp.Moneys = 120;
		string menu = Show("wait 4");
		Assert.DoesNotContain("splash", menu);
		Assert.Contains("label moneys: 120", menu);
	}
}
