/*
 * Checks the advice panel shown after a ride's finish screen. Advice plays two rides and follows
 * what the advice shows and what its action and cancel buttons do. Conditions skips the rides and
 * steers the panel directly: it reads the private title label by reflection, then calls Check
 * again after each single change to saved flags, ride and launch counts, rating, level and
 * payment. An empty title means no advice was chosen.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdviceTests : GameTest
{
	static string T(LocalizatorStrings s) { return Localizator.Get(s); }

	[Fact]
	public void Advice()
	{
		Ride();
		string a = Show("touch Finish", "tap finish Next");
		Assert.Contains(T(LocalizatorStrings.advice8Title), a);
		Assert.Contains(T(LocalizatorStrings.advice8), a);
		// After advice 8's DoAction, the show output lists the unlockPanel screen on its own line.
		Assert.Contains("unlockPanel\n", Show("tap advice DoAction"));
		Ride();
		Assert.Contains(T(LocalizatorStrings.advice10Title), Show("touch Finish", "tap finish Next"));
		CmBillingAndroid.Instance.SetPaid("001");
		// Once 001 is paid, the same action prints the billing answer 001|1.
		Assert.Contains("answer 001|1", Run("tap advice DoAction"));
		// Cancel and a second's wait load the next level of the package.
		Run("tap advice Cancel", "wait 1");
		Assert.Equal("Norway2", Application.loadedLevelName);
	}

	[Fact]
	public void Conditions()
	{
		ToMenu();
		UIAdvice a = UI.instance.game.finish.advice;
		UILabel title = (UILabel)typeof(UIAdvice).GetField("_title", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a);
		// Clearing needToShow lets Check pick an advice again, and the title label's text shows
		// which one it picked.
		System.Func<string> next = () => { a.needToShow = false; a.Check(); return title.text; };
		a.currentLevel = ProductInfo.Instance.GetLevel("Norway1");
		GSApp.HasEverRated = true;
		PlayerPrefs.SetInt("Advice10WasShown", 1);
		GSApp.TotalCompleteRaces = 11;
		PlayerPrefs.SetInt("Bike3Purchased", 1);
		PlayerPrefs.SetInt("Advice1WasShown", 1);
		PlayerPrefs.SetInt("Advice8WasShown", 1);
		// With every condition set to block its advice, five checks in a row give no title.
		for (int i = 0; i < 5; i++)
			Assert.Equal("", next());
		GSApp.HasEverRated = false;
		// From here on, each step removes one block and checks which advice comes up.
		Assert.Equal(T(LocalizatorStrings.advice2Title), next());
		PlayerPrefs.DeleteKey("Bike3Purchased");
		Assert.Equal(T(LocalizatorStrings.advice5Title), next());
		PlayerPrefs.DeleteKey("Advice1WasShown");
		Assert.Equal(T(LocalizatorStrings.advice1Title), next());
		PlayerPrefs.DeleteKey("Advice8WasShown");
		Assert.Equal(T(LocalizatorStrings.advice8Title), next());
		PlayerPrefs.DeleteKey("Advice10WasShown");
		LevelInfo norway = a.currentLevel;
		// Advice 10's flag is cleared, yet Desert1 as the current level gives no advice.
		a.currentLevel = ProductInfo.Instance.GetLevel("Desert1");
		Assert.Equal("", next());
		a.currentLevel = norway;
		// Advice 10 offers the 001 activation: not once it is paid.
		CmBillingAndroid.Instance.SetPaid("001");
		Run("tap menu Play");
		Assert.Equal("", next());
		// Two more launches bring advice 7. The check after it gives nothing again.
		GSApp.LaunchCount += 2;
		Assert.Equal(T(LocalizatorStrings.advice7Title), next());
		Assert.Equal("", next());
		foreach (int n in new[] { 1, 7, 8 })
			Assert.Equal(1, PlayerPrefs.GetInt("Advice" + n + "WasShown"));
	}
}
