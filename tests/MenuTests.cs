/*
 * Checks the main menu: the money label, the 001 billing on Play until it is paid, and quitting.
 * It also checks the control choice shown on the first Play: the answer is stored in UserPrefs,
 * and later Plays go straight to the packages.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenu()
	{
		ToMenu();
		GSApp.Moneys = 75;
		string menu = Show();
		Assert.Contains("label moneys: 75", menu);
		Assert.DoesNotContain("facebook", menu);
		Assert.Contains("OpenURL http://g.10086.cn/a/?utm=pl3", Run("tap menu GMGOpen"));
		Assert.Contains("DoBilling 001", Run("tap menu Play"));
		Assert.NotNull(Commands.Find("defaultControlChoice"));
		CmBillingAndroid.Instance.SetPaid("001");
		Assert.Contains("answer 001|1", Run("open menu", "tap menu Play"));
		// Once paid and answered, a later Play sends no billing request.
		Assert.DoesNotContain("DoBilling", Run("open menu", "tap menu Play"));
		Run("open menu");
		Assert.Contains("Quit", Run("tap menu ShowExitDialog"));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ControlChoice()
	{
		ToMenu();
		Run("tap menu Play", "tap defaultControlChoice ChoiceAccelerometer");
		Assert.True(UserPrefs.Get(UserPrefs.Options.Accelerometer));
		Assert.NotNull(Commands.Find("packages"));
		Run("open menu", "tap menu Play");
		Assert.NotNull(Commands.Find("packages"));
		Run("open defaultControlChoice", "tap defaultControlChoice ChoiceButtons");
		Assert.False(UserPrefs.Get(UserPrefs.Options.Accelerometer));
	}
}
