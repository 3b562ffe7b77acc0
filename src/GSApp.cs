/*
 * Game-wide state lives behind static properties that read and write PlayerPrefs on every access;
 * nothing is cached except the single UserProfile instance. Bike and paint names stored here are
 * turned into prefabs by loading them from Resources. Moneys is the only setter that saves at once
 * and broadcasts a "MoneysChanged" message. The other setters only write to PlayerPrefs, so their
 * values reach disk at the next PlayerPrefs.Save, such as a later coin change or the save at the
 * end of the player's Main.
 */
using System;
using UnityEngine;

/// <summary>
/// Game-wide values, each kept in PlayerPrefs under the member's name.
/// </summary>
public static class GSApp
{
	/// <summary>
	/// Created once when the class is first used; every UserProfile read returns this same object.
	/// </summary>
	private static readonly UserProfile profile = new UserProfile();

	public static UserProfile UserProfile
	{
		get { return profile; }
	}

	public static int Moneys
	{
		get { return PlayerPrefs.GetInt("Moneys", 0); }
		set
		{
			// The value is stored and saved before the message goes out, so any listener that
			// reads Moneys in its handler already gets the new balance.
			PlayerPrefs.SetInt("Moneys", value);
			PlayerPrefs.Save();
			Messenger.Invoke("MoneysChanged");
		}
	}

	public static bool HaveEnoughMoney(int price)
	{
		return Moneys >= price;
	}

	/// <summary>
	/// Takes the coins; callers ask HaveEnoughMoney first.
	/// </summary>
	public static void Buy(int price)
	{
		// Reads the balance, then writes it back through the setter, which gives one save and one
		// MoneysChanged message.
		Moneys -= price;
	}

	/// <summary>
	/// Bike name, optionally with its paint ("Bike1" or "Bike1_Default").
	/// </summary>
	public static string Bike
	{
		get { return PlayerPrefs.GetString("Bike", "Bike1"); }
		set { PlayerPrefs.SetString("Bike", value); }
	}

	/// <summary>
	/// Rider config: comma-separated part names.
	/// </summary>
	public static string Character
	{
		get { return PlayerPrefs.GetString("Character", "Head_Default,Body_Default"); }
		set { PlayerPrefs.SetString("Character", value); }
	}

	/// <summary>
	/// The bike prefab named by the part of the name before '_' (default: Bike).
	/// </summary>
	public static GSBike GetBikeSource(string name = null)
	{
		if (string.IsNullOrEmpty(name))
			name = Bike;
		// Only the part before the first '_' is used, so "Bike1_Default" loads "Bikes/Bike1"; the
		// result is null when no such prefab exists.
		return (GSBike)Resources.Load("Bikes/" + name.Split('_')[0], typeof(GSBike));
	}

	/// <summary>
	/// The paint of that name (default: Bike), else the bike's default paint.
	/// </summary>
	public static GSBikePaint GetPaintSource(string name = null)
	{
		if (string.IsNullOrEmpty(name))
			name = Bike;
		GSBike bike = GetBikeSource(name);
		// The full name picks the paint: "Bike1_Default" looks for
		// "Paints/<BikeType>/Bike1_Default". A plain "Bike1" finds no paint of that name and falls
		// back to the bike's default paint.
		GSBikePaint paint = (GSBikePaint)Resources.Load("Paints/" + bike.BikeType + "/" + name, typeof(GSBikePaint));
		return paint != null ? paint : GSBikePaint.GetDefautlPaintForBike(bike);
	}

	private static GSBike GetCoolestBike()
	{
		GSBike coolest = null;
		foreach (UnityEngine.Object obj in Resources.LoadAll("Bikes", typeof(GSBike)))
		{
			GSBike bike = obj as GSBike;
			// The strictly highest price wins, so with equal prices the bike loaded first is kept;
			// the result is null when no bikes load.
			if (bike != null && (coolest == null || bike.price > coolest.price))
				coolest = bike;
		}
		return coolest;
	}

	public static bool IsCoolestBikeBought()
	{
		GSBike coolest = GetCoolestBike();
		// With no bikes at all there is nothing left to buy, so this counts as bought.
		return coolest == null || coolest.Purchased;
	}

	public static bool IsCurrentBikeIsCoolest()
	{
		GSBike coolest = GetCoolestBike();
		// Compares the loaded prefab references: the coolest prefab against the prefab of the
		// current Bike setting.
		return coolest == null || coolest == GetBikeSource();
	}

	/// <summary>
	/// Points of a run: 10 per unit of distance plus 100 per second faster than avgTime.
	/// </summary>
	public static int CalculateScores(float distance, float time, float avgTime)
	{
		// Example: distance 12.3, time 40 and avgTime 45 give 123 + (45 − 40) × 100 = 623. A
		// negative distance counts as 0, and a time of 0 or less, or one not under avgTime, adds
		// no bonus.
		float points = Mathf.Max(0f, distance) * 10f;
		if (time > 0f && time < avgTime)
			points += (avgTime - time) * 100f;
		return Mathf.RoundToInt(points);
	}

	public static int TotalLaunches { get { return GetInt("TotalLaunches"); } set { SetInt("TotalLaunches", value); } }
	public static int TotalLaunchesSinceUpdate { get { return GetInt("TotalLaunchesSinceUpdate"); } set { SetInt("TotalLaunchesSinceUpdate", value); } }
	public static int LaunchCount { get { return GetInt("LaunchCount"); } set { SetInt("LaunchCount", value); } }
	public static int TotalRaces { get { return GetInt("TotalRaces"); } set { SetInt("TotalRaces", value); } }
	public static int TotalCompleteRaces { get { return GetInt("TotalCompleteRaces"); } set { SetInt("TotalCompleteRaces", value); } }
	public static int Duels { get { return GetInt("Duels"); } set { SetInt("Duels", value); } }
	public static int DuelsWon { get { return GetInt("DuelsWon"); } set { SetInt("DuelsWon", value); } }
	public static int DuelsLost { get { return GetInt("DuelsLost"); } set { SetInt("DuelsLost", value); } }
	public static int InappsCount { get { return GetInt("InappsCount"); } set { SetInt("InappsCount", value); } }
	public static int LaunchesCountWhenUserBuyLevel { get { return GetInt("LaunchesCountWhenUserBuyLevel"); } set { SetInt("LaunchesCountWhenUserBuyLevel", value); } }

	/// <summary>
	/// Total playing time in seconds.
	/// </summary>
	public static int PlayingTime { get { return GetInt("PlayingTime"); } set { SetInt("PlayingTime", value); } }

	public static void PlayingTimeIncrease(int seconds)
	{
		PlayingTime += seconds;
	}

	public static bool HasDefaultControlChoised { get { return GetBool("HasDefaultControlChoised"); } set { SetBool("HasDefaultControlChoised", value); } }
	public static bool HasEverRated { get { return GetBool("HasEverRated"); } set { SetBool("HasEverRated", value); } }
	public static bool HasEverSubscribedYoutube { get { return GetBool("HasEverSubscribedYoutube"); } set { SetBool("HasEverSubscribedYoutube", value); } }
	public static bool HasEverTutorialShow { get { return GetBool("HasEverTutorialShow"); } set { SetBool("HasEverTutorialShow", value); } }
	public static bool FacebookAutoConnect { get { return GetBool("FacebookAutoConnect"); } set { SetBool("FacebookAutoConnect", value); } }
	public static bool IsUserBuyCoins { get { return GetBool("IsUserBuyCoins"); } set { SetBool("IsUserBuyCoins", value); } }
	public static bool IsPlayingNorway { get { return GetBool("IsPlayingNorway"); } set { SetBool("IsPlayingNorway", value); } }
	public static bool isPlayingAgainstShadow { get { return GetBool("isPlayingAgainstShadow"); } set { SetBool("isPlayingAgainstShadow", value); } }

	/// <summary>
	/// The "001" activation: paid through CmBillingListener or flagged by the billing SDK.
	/// </summary>
	public static bool didUserBuyNorway
	{
		// The getter ORs the stored flag with the billing SDK's flag, so setting false clears only
		// the stored flag and the getter stays true while the SDK reports the activation.
		get { return GetBool("didUserBuyNorway") || CmBillingAndroid.Instance.GetActivateFlag("001"); }
		set { SetBool("didUserBuyNorway", value); }
	}

	public static bool ShouldFacebookTipAppear
	{
		get { return !FacebookAutoConnect; }
	}

	public static bool ShouldAddMoreCoinsAppear
	{
		get { return !IsUserBuyCoins; }
	}

	private static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	private static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	private static bool GetBool(string key)
	{
		// Only a stored 1 reads as true; a missing key or any other number reads as false.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	private static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
