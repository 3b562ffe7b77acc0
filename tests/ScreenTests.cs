/*
 * Drives the menu-side screens through text commands and checks what they show and what they
 * change in game state. Run returns command output such as DoBilling and OpenURL lines, while Show
 * returns the screen tree as text. Tests first reach the menu with ToMenu, or a level with Ride,
 * and set GSApp values directly so that labels can be predicted.
 */
using System.IO;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Fills a localized template with the given arguments, so assertions match the exact text a
	/// screen renders.
	/// </summary>
	static string Text(LocalizatorStrings key, params object[] args)
	{
		return string.Format(Localizator.Get(key), args);
	}

	[Fact]
	public void PackageUnlockOffersAndBills()
	{
		// A static flag outlives a single test, so it is cleared before the unlock panel opens.
		UIPackageUnlock.IsInAppInProgress = false;
		ToMenu();
		UI.instance.UnlockPackage(ProductInfo.Instance.GetPackage("002"));
		string s = Show();
		Assert.Contains(Text(LocalizatorStrings.UnlockPackageDescription, "6.00"), s);
		Assert.Contains(Text(LocalizatorStrings.UnlockPackageLevelDescription, 2, "Desert"), s);
		// ShowSpecialOffer switches to the all-packs offer with 10 levels and 5,000 coins, and
		// Back returns to the single package's price.
		s = Show("tap unlockPanel ShowSpecialOffer");
		Assert.Contains(Text(LocalizatorStrings.UnlockPackageAllLevelDescription, 10), s);
		Assert.Contains(Text(LocalizatorStrings.UnlockPackageCoinsDescription, "5,000"), s);
		Assert.Contains("6.00", Show("tap unlockPanel Back"));
		// Billing an unpaid product leaves the package unbought, returns to the menu and sets the
		// panel's state label to Error.
		Assert.Contains("DoBilling 002", Run("tap unlockPanel BuyOne"));
		Assert.False(ProductInfo.Instance.GetPackage("002").IsBought);
		Assert.Contains("\nmenu\n", Show());
		Assert.Equal(Localizator.Get(LocalizatorStrings.Error), UI.instance.unlockPanel.labelState.text);
		UI.instance.UnlockPackage(ProductInfo.Instance.GetPackage("002"));
		// Marking the all-packs product as paid beforehand lets BuyAll finish with the Done label
		// and the bundle bought.
		CmBillingAndroid.Instance.SetPaid(ProductInfo.Instance.unlockAllPacks.cmID);
		Assert.Contains("label labelState: " + Localizator.Get(LocalizatorStrings.Done) + "!", Show("tap unlockPanel ShowSpecialOffer", "tap unlockPanel BuyAll"));
		Assert.True(ProductInfo.Instance.unlockAllPacks.IsBought);
	}

	[Fact]
	public void UpgradeLeadsToShops()
	{
		ToMenu();
		GSApp.Moneys = 75;
		Assert.Contains("label _moneysLabel: 75", Show("tap menu ShowUpgrade"));
		Assert.Contains("\nmenu\n", Show("tap uprgade Back"));
		Assert.Contains("\ncustomize\n", Show("tap menu ShowUpgrade", "tap uprgade Rider"));
		Assert.Contains("\nbikeCustomize\n", Show("open uprgade", "tap uprgade Bike"));
		Assert.Contains("\ninapp\n", Show("open uprgade", "tap uprgade GetMoreCoins"));
		// A callback set on the upgrade screen must run when Back is tapped, and must then be
		// cleared to null.
		bool called = false;
		Run("open uprgade");
		UIUpgrade u = Screen<UIUpgrade>("uprgade");
		u.Callback = () => called = true;
		Run("tap uprgade Back");
		Assert.True(called);
		Assert.Null(u.Callback);
	}

	[Fact]
	public void OptionsSaveTogglesAndAskBeforeClearing()
	{
		ToMenu();
		GSApp.FacebookAutoConnect = true;
		GSApp.UserProfile.GetLevel("Norway1").Points = 500;
		Assert.Contains("button Music\n  sprite Sprite: on", Show("open options"));
		// Each toggle flips its sprite and is written to UserPrefs, so Music goes off and
		// LargeButton goes on.
		string s = Show("tap options/Music OnToggleChange", "tap options/LargeButton OnToggleChange");
		Assert.Contains("button Music\n  sprite Sprite: off", s);
		Assert.Contains("button LargeButton\n  sprite Sprite: on", s);
		Assert.False(UserPrefs.Get(UserPrefs.Options.Music));
		Assert.True(UserPrefs.Get(UserPrefs.Options.LargeButton));
		Assert.Contains("OpenURL " + ProductInfo.Instance.supportUrl, Run("tap options Support"));
		Run("tap options FacebookLogout");
		Assert.False(GSApp.FacebookAutoConnect);
		// ClearAllData asks for confirmation first, and No returns to options with the 500 points
		// kept.
		Assert.Contains(Localizator.Get(LocalizatorStrings.ClearProgressRequest), Show("tap options ClearAllData"));
		Assert.Contains("\noptions\n", Show("tap quest No"));
		Assert.Equal(500, ProductInfo.Instance.CalculateScores());
	}

	[Fact]
	public void StatisticsShowCounters()
	{
		ToMenu();
		GSApp.UserProfile.GetLevel("Norway1").Points = 500;
		GSApp.UserProfile.GetLevel("Desert2").Points = 300;
		GSApp.TotalRaces = 7;
		GSApp.Duels = 3;
		GSApp.DuelsWon = 2;
		GSApp.DuelsLost = 1;
		GSApp.PlayingTime = 90000;
		// The expected labels follow from the counters: total scores are 500 + 300 = 800, highest
		// is 500, and 90000 seconds show as 25:00:00 because hours run past 24.
		string s = Show("open statistics");
		foreach (string l in new[] { "TotalScores: 800", "HighestScores: 500", "TotalRace: 7", "Duels: 3", "DuelsWon: 2", "DuelsLost: 1", "TimePlayed: 25:00:00" })
			Assert.Contains("label " + l + "\n", s);
	}

	[Fact]
	public void RateOpensStoreOrPutsOff()
	{
		ToMenu();
		string r = Run("open rate", "tap rate RateNow");
		Assert.Contains("OpenURL " + ProductInfo.Instance.GetFullVersionUrl(), r);
		Assert.True(GSApp.HasEverRated);
		// AskMeLater resets the launch count from 5 to 0.
		GSApp.LaunchCount = 5;
		Assert.Contains("\nmenu\n", Show("open rate", "tap rate AskMeLater"));
		Assert.Equal(0, GSApp.LaunchCount);
		Assert.Contains("\nmenu\n", Show("open rate", "tap rate NoThanks"));
	}

	[Fact]
	public void LinksOpenUrlsAndScreens()
	{
		ToMenu();
		Assert.Contains("OpenURL " + ProductInfo.Instance.supportUrl, Run("open info", "tap info Support"));
		Assert.Contains("OpenURL http://link.example", Run("add link UIUrl url=http://link.example", "tap link"));
		Assert.Contains("\nstatistics\n", Show("add toStats UIPanelButton target=statistics", "tap toStats"));
		Assert.Contains("OpenURL http://www.youtube.com/", Run("tap Game SubscribeYoutube"));
		Assert.True(GSApp.HasEverSubscribedYoutube);
		// The teaser counts down from 3 seconds; after 1.1 seconds it reads 2, and 2 seconds later
		// it has returned to the menu.
		Assert.Contains(Text(LocalizatorStrings.NsecLeft, 3), Show("open teaser"));
		Assert.Contains(Text(LocalizatorStrings.NsecLeft, 2), Show("wait 1.1"));
		Assert.Contains("\nmenu\n", Show("wait 2"));
	}

	[Fact]
	public void ClearDataResetsProgress()
	{
		Ride();
		// Finishing Norway1 records a shadow, points, time and stars, and Norway3 is unlocked by
		// hand so both kinds of progress exist.
		Run("wait 1", "touch Star1", "touch Finish", "wait 1");
		LevelInfo l = ProductInfo.Instance.GetLevel("Norway1"), l3 = ProductInfo.Instance.GetLevel("Norway3");
		LevelInfo.Unlock(l3);
		Assert.True(l.HasShadow && l.IsPassed && l.BestPoints > 0 && l.BestTime > 0 && l.Stars != 0 && l.package.PassedLevel == 1 && l3.Unlocked);
		Assert.Contains(Localizator.Get(LocalizatorStrings.ClearDataSuccess), Show("open options", "tap options ClearAllData", "tap quest Yes"));
		// Confirming the clear resets each checked field, locks Norway3 again and deletes the
		// saved shadow file.
		Assert.False(l.HasShadow || l.IsPassed || l.Stars != 0 || l3.Unlocked || l3.CanPlay);
		Assert.Equal(0, l.BestPoints);
		Assert.Equal(0, l.BestTime);
		Assert.Equal(0, l.package.PassedLevel);
		Assert.False(File.Exists(Path.Combine(SaveDir, "Norway1Shadow.txt")));
	}
}
