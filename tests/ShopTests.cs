/*
 * Exercises the rider, bike and coin shops by tapping through their screens and then checking coin
 * balances, saved selections and purchase flags. Shops charge on Apply or Buy, offer locked items'
 * buyouts through the quest dialog, and send the player to the inapp screen when coins fall short.
 * In CmBillingAndroid, SetPaid decides whether a billed pack credits coins.
 */
using System.Linq;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Loads from the head group for names starting with Head, and from the body group otherwise.
	/// </summary>
	static GSRiderPart Part(string name)
	{
		return GSRiderPart.Load(name.StartsWith("Head") ? GSRiderPart.Group.Head : GSRiderPart.Group.Body, name);
	}

	static string Text(LocalizatorStrings key, params object[] args)
	{
		return string.Format(Localizator.Get(key), args);
	}

	[Fact]
	public void RiderShopTriesOnAndBuysParts()
	{
		ToMenu();
		// Apply charges the $80 total shown for the chosen body part, so 380 becomes 300, and it
		// saves and wears the new character.
		GSApp.Moneys = 380;
		string s = Show("tap menu Upgrade");
		Assert.Contains("label price: 100", s);
		Assert.DoesNotContain("sprite Locked", s);
		s = Show("tap Body");
		Assert.Equal(1, s.Split("sprite Locked").Length - 1); // the armour
		Assert.Contains("label price: 200", s);
		Assert.DoesNotContain("label price: 100", s);
		s = Show("tap viewSource(Clone)#2");
		Assert.Contains("label price: $80\n  button buy", s);
		Assert.Contains("\nmenu\n", Show("tap customize Apply"));
		Assert.Equal(300, GSApp.Moneys);
		Assert.Equal("Head_Default,Body_Jacket", GSApp.Character);
		Assert.Equal(GSApp.Character, Screen<GSCharacter>("UIRider").config);
		// The locked armour offers its buyout.
		Assert.Contains(Text(LocalizatorStrings.UnlockPayRequest, Part("Body_Armor").UnlockComponent.Unlock.GetDescription(), 250), Show("tap menu Upgrade", "tap Body", "tap viewSource(Clone)#3"));
		// Confirming the buyout takes 250 coins, leaving 300 - 250 = 50.
		Run("tap quest Yes");
		Assert.Equal(50, GSApp.Moneys);
		Assert.True(Part("Body_Armor").UnlockComponent.Unlock.IsUnlocked);
	}

	[Fact]
	public void ItemViewBuysSellsAndWears()
	{
		ToMenu();
		GSApp.Moneys = 100;
		// The item view is added by hand and pointed at the helmet, and 0.1 seconds pass before
		// its price is read.
		Run("tap menu Upgrade", "add customize/view UIItemView item=Parts/Head/Head_Helmet", "wait 0.1");
		Assert.Contains("label price: 100", Show());
		Run("tap customize/view Buy");
		Assert.Equal(0, GSApp.Moneys);
		Assert.True(Part("Head_Helmet").IsBought);
		Run("tap customize/view Wear");
		Assert.Equal("Head_Helmet,Body_Default", Screen<GSCharacter>("UIRider").config);
		Assert.NotNull(Commands.Find("UIRider/Head_Helmet"));
		// Selling after confirmation refunds 50 of the 100 paid and clears the bought flag.
		Run("tap customize/view Sell", "tap quest Yes");
		Assert.Equal(50, GSApp.Moneys);
		Assert.False(Part("Head_Helmet").IsBought);
	}

	[Fact]
	public void BikeShopBuysBikeAndPaint()
	{
		ToMenu();
		GSApp.Moneys = 1000;
		// With Bike3 at 400, the $650 total is its price plus the $250 black paint picked second,
		// so Apply leaves 1000 - 650 = 350.
		GSApp.GetBikeSource("Bike3").price = 400; // now cheaper than Bike2
		string s = Show("tap menu UpgradeBike");
		Assert.Contains("label PowerLabel: 10\n  label JumpLabel: 1.5", s);
		Assert.Contains("Price: $200", s);
		Assert.DoesNotContain("_prevBikeButton", s);
		s = Show("tap bikeCustomize NextBike", "tap PaintViewSource(Clone)#2");
		Assert.Contains("label PowerLabel: 18\n  label JumpLabel: 2.5", s);
		Assert.Contains("Price: $250", s);
		Assert.Contains("label price: $650\n  button buy", s);
		Assert.Contains("button _nextBikeButton", s);
		Run("tap bikeCustomize Apply");
		Assert.Equal(350, GSApp.Moneys);
		Assert.Equal("Bike3_Black", GSApp.Bike);
		Assert.True(GSApp.GetBikeSource("Bike3").Purchased);
		Assert.True(Commands.Find("UIBike/Bike3(Clone)"));
		// The first bike's locked gold paint offers its buyout.
		Assert.Contains("300", Show("tap menu UpgradeBike", "tap bikeCustomize PrevBike", "tap PaintViewSource(Clone)#3"));
		// Confirming the gold paint's 300 buyout leaves 350 - 300 = 50.
		Run("tap quest Yes");
		Assert.Equal(50, GSApp.Moneys);
		Assert.True(GSApp.GetPaintSource("Bike1_Gold").UnlockComponent.Unlock.IsUnlocked);
		// Reopened after browsing, the shop keeps the saved paint.
		Run("tap bikeCustomize PrevBike", "tap bikeCustomize Back", "tap menu UpgradeBike", "tap bikeCustomize Apply");
		Assert.Equal("Bike3_Black", GSApp.Bike);
	}

	[Fact]
	public void CoinShopBillsPacks()
	{
		ToMenu();
		Run("tap menu GetMoreCoins");
		UIInappView[] v = Commands.Find("inapp/grid").GetComponentsInChildren<UIInappView>();
		// Ordering by x checks that the five packs run left to right in product order, each at its
		// own position.
		Assert.Equal("005 006 007 008 009", string.Join(" ", v.OrderBy(x => x.transform.localPosition.x).Select(x => x.item.cmID)));
		Assert.Equal(5, v.Select(x => x.transform.localPosition.x).Distinct().Count());
		// The first Buy bills 005 but credits nothing; once SetPaid marks it paid, the second Buy
		// adds 1000 coins.
		Assert.Contains("DoBilling 005", Run("tap 01 viewSource(Clone) Buy"));
		Assert.Equal(0, GSApp.Moneys);
		CmBillingAndroid.Instance.SetPaid("005");
		Run("tap 01 viewSource(Clone) Buy");
		Assert.Equal(1000, GSApp.Moneys);
		Assert.Contains("label moneysLabel: 1000", Show());
	}

	[Fact]
	public void RiderShopsShortOfCoinsOfferCoinShop()
	{
		ToMenu();
		GSApp.Moneys = 99;
		// With 99 coins, Apply on the chosen head part opens the coin shop, and the worn character
		// stays default.
		Assert.Contains("\ninapp\n", Show("tap menu Upgrade", "tap viewSource(Clone)#3", "tap customize Apply"));
		Assert.Equal("Head_Default,Body_Default", Screen<GSCharacter>("UIRider").config);
		Run("tap inapp Back", "tap Body", "tap viewSource(Clone)#3");
		// For the locked armour, the first Yes leads to a request naming 250 coins, and the second
		// Yes opens the coin shop.
		Assert.Contains(Text(LocalizatorStrings.UnlockMoreCoinsRequest, 250), Show("tap quest Yes"));
		Assert.Contains("\ninapp\n", Show("tap quest Yes"));
		// With a zero buyout price, the armour shows its unlock description.
		Part("Body_Armor").UnlockComponent.BuyoutPrice = 0;
		Assert.Contains(Part("Body_Armor").UnlockComponent.Unlock.GetDescription(), Show("tap inapp Back", "tap Body", "tap viewSource(Clone)#3"));
		UIItemView v = (UIItemView)Scenes.Add("view", "UIItemView");
		v.item = Part("Head_Helmet");
		Assert.Contains(Localizator.Get(LocalizatorStrings.BuyMoreCoinsRequest), Show("tap view Buy"));
		Assert.Contains("\ninapp\n", Show("tap quest Yes"));
		Assert.Equal(99, GSApp.Moneys);
		Assert.False(v.item.IsBought || Part("Body_Armor").UnlockComponent.Unlock.IsUnlocked);
	}

	[Fact]
	public void BikeShopShortOfCoinsOffersCoinShop()
	{
		ToMenu();
		GSApp.Moneys = 299;
		// With 299 coins, Apply on the next bike shows the bike coin request, and Yes opens the
		// coin shop.
		Assert.Contains(Localizator.Get(LocalizatorStrings.BikeMoreCoins), Show("tap menu UpgradeBike", "tap bikeCustomize NextBike", "tap bikeCustomize Apply"));
		Assert.Contains("\ninapp\n", Show("tap quest Yes"));
		// The gold paint's 300 buyout is one coin out of reach, so the request names 300 and
		// neither the coins nor the saved bike change.
		Run("tap inapp Back", "tap PaintViewSource(Clone)#3", "tap quest Yes");
		Assert.Contains(Text(LocalizatorStrings.UnlockMoreCoinsRequest, 300), Show());
		Assert.Equal(299, GSApp.Moneys);
		Assert.Equal("Bike1", GSApp.Bike);
		Assert.False(GSApp.GetPaintSource("Bike1_Gold").UnlockComponent.Unlock.IsUnlocked);
	}
}
