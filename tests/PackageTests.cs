/*
 * Checks the package and level screens. ToPackages marks the control choice as made, so Play opens
 * the package list directly. Items are tapped by clone name; item(Clone)#2 is the second entry, as
 * the color check against package 1 shows. Purchases are set with SetPaid or the Bike3Purchased
 * key, then the test checks what follows. Also covered: coin-priced unlocking, billing answers
 * sent straight to the billing objects, and unlock prices.
 */
using UnityEngine;
using Xunit;

public class PackageTests : GameTest
{
	PackageInfo Pack(int i) { return ProductInfo.Instance.packages[i]; }

	void ToPackages()
	{
		ToMenu();
		GSApp.HasDefaultControlChoised = true;
		Run("tap menu Play");
	}

	[Fact]
	public void Packages()
	{
		ToPackages();
		string list = Show();
		Assert.Contains("label title: 挪威", list);
		Assert.Contains("label title: 峡谷", list);
		// Three packages show the score "-".
		Assert.Equal(3, list.Split("label scores: -\n").Length - 1);
		Assert.Equal(Pack(1).packageColor, Commands.Find("item(Clone)#2").GetComponent<UIPackageItem>().background.color);
		Assert.Contains("DoBilling 002", Run("tap item(Clone)#2"));
		Assert.False(Pack(1).IsBought);
		Assert.NotNull(Commands.Find("packages"));
		PlayerPrefs.SetInt("Bike3Purchased", 1);
		CmBillingAndroid.Instance.SetPaid("002");
		// After the payment, two taps on the second item land on package 1's levels.
		Run("tap item(Clone)#2", "tap item(Clone)#2");
		Assert.Same(Pack(1), Screen<UILevels>("levels").package);
		// A level of a package not bought bills the 001 activation.
		Screen<UILevels>("levels").package = Pack(0);
		LevelInfo level = Pack(0).levels[1];
		// Level index 1 of package 0 is the second item on the levels screen.
		Assert.Contains("DoBilling 001", Run("open levels", "tap item(Clone)#2"));
		Assert.False(level.IsBought);
		Assert.NotNull(Commands.Find("levels"));
		CmBillingAndroid.Instance.SetPaid("001");
		Run("tap item(Clone)#2");
		Assert.True(level.IsBought);
		// Without the best bike the bike shop comes first.
		PlayerPrefs.DeleteKey("Bike3Purchased");
		Run("open packages", "tap item(Clone)");
		Assert.True(Screen<UIBikeCustomize>("bikeCustomize").OpenFromPackageSelect);
		PlayerPrefs.SetInt("Bike3Purchased", 1);
		Run("open packages", "tap item(Clone)");
		Assert.Same(Pack(0), Screen<UILevels>("levels").package);
	}

	[Fact]
	public void Levels()
	{
		PlayerPrefs.SetInt("Bike3Purchased", 1);
		ToPackages();
		string list = Show("tap item(Clone)");
		Assert.Contains("label title: 4", list);
		// Three levels of the first package show a lock sprite.
		Assert.Equal(3, list.Split("sprite locking:").Length - 1);
		Run("tap item(Clone)", "wait 1");
		Assert.Equal("Norway1", Application.loadedLevelName);
		UI.instance.BackFromLevelScores();
		Run("wait 1", "tap item(Clone)#2");
		// The second level is locked and asks for 500 coins. Yes without the coins asks to get
		// more, and a second Yes opens the inapp screen.
		Assert.Contains("label text: 解锁Norway#2需要500金币", Show());
		Assert.Contains("label title: 获取更多金币", Show("tap quest Yes"));
		Run("tap quest Yes");
		Assert.NotNull(Commands.Find("inapp"));
		GSApp.Moneys = 600;
		// With 600 coins, unlocking costs 500 and leaves 100, then the level loads.
		Run("open levels", "tap item(Clone)#2", "tap quest Yes", "wait 1");
		Assert.Equal(100, GSApp.Moneys);
		Assert.Equal("Norway2", Application.loadedLevelName);
		// A locked level whose unlock condition is met opens without paying.
		GSApp.UserProfile.GetLevel("Desert1").Points = 5000;
		UI.instance.BackFromLevelScores();
		// The fourth item opens Norway4 and the money stays at 100.
		Run("wait 1", "tap item(Clone)#4", "wait 1");
		Assert.Equal("Norway4", Application.loadedLevelName);
		Assert.Equal(100, GSApp.Moneys);
	}

	[Fact]
	public void BillingResults()
	{
		ToMenu();
		GameObject billing = Commands.Find("CMBilling");
		GSInappItem coins = ProductInfo.Instance.inappItems[0];
		// A result ending in |2 changes nothing. With |1 the item's amount is added to the money
		// and the item is marked bought.
		billing.SendMessage("OnBillingResult", coins.cmID + "|2");
		Assert.Equal(0, GSApp.Moneys);
		Assert.False(coins.IsBought);
		billing.SendMessage("OnBillingResult", coins.cmID + "|1");
		Assert.Equal(coins.amount, GSApp.Moneys);
		Assert.True(coins.IsBought);
		// The levels billing object takes 001|1 and marks package 0 bought.
		Commands.Find("CMBillingLevels").SendMessage("OnBillingResult", "001|1");
		Assert.True(Pack(0).IsBought);
	}

	[Fact]
	public void UnlockPrice()
	{
		ToMenu();
		LevelInfo[] l = Pack(0).levels;
		// With one level passed, level 1 is free and level 3 costs 1000. Unlocking level 2 leaves
		// levels 1 and 2 unlocked, level 3 locked, and level 3's price still 1000.
		Pack(0).PassedLevel = 1;
		Assert.Equal(0, l[1].GetUnlockPrice());
		Assert.Equal(1000, l[3].GetUnlockPrice());
		LevelInfo.Unlock(l[2]);
		Assert.True(l[1].Unlocked && l[2].Unlocked && !l[3].Unlocked);
		Assert.Equal(0, l[2].GetUnlockPrice());
		Assert.Equal(1000, l[3].GetUnlockPrice());
	}
}
