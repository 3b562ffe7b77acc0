/*
 * Holds game-wide product settings, loaded once as a Resources asset. It owns the packages, store
 * links and in-app items, looks up packages and levels, and adds up scores and level counts across
 * the packs. Instance should be the entry point, because its first load links each level to its
 * package.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductInfo : ScriptableObject
{
	public const String baseUrl = "http://game-server.example";

	static private ProductInfo instance;

	public const String facebookID = "YOUR_FACEBOOK_APP_ID";
	public const String facebookSecret = "YOUR_FACEBOOK_APP_SECRET";
	public const String facebookNamespace = "YOUR_FACEBOOK_NAMESPACE";
	public const string facebookPageUrl = "http://m.facebook.com/ExampleStudio?v=feed";

	public const String productInfoPath = "ProductInfo";

	public String productName;
	public String bundleID;
	public UnityEngine.Object[] defines; 

	public PackageInfo[] packages;

	public String mainScene;

	public String	supportUrl;
	
	public String appstoreID;

	public LinkInfo[] links;
	public GSInappItem[] inappItems;
	public GSInappItem unlockAllPacks;
	public GSInappItem unlockAllPacksSpecialOffer;
	public GSInappItem buyCoinsSpecialOffer;

	static public ProductInfo Instance
	{
		get
		{
			if(instance == null)
			{
				// Loaded from Resources under productInfoPath, initialized so every level knows
				// its package, and kept across scene loads.
				instance = (ProductInfo)Resources.Load(productInfoPath, typeof(ProductInfo));
				instance.initialize();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}

	private void initialize()
	{
		foreach(PackageInfo p in packages)
		{
			p.Initialize();
		}
	}

	public PackageInfo GetPackage(String packageID)
	{
		// The match ignores case and surrounding spaces; an ID with no match throws
		// UnityException.
		packageID = packageID.ToLower().Trim();
		foreach(PackageInfo p in packages)
		{
			if(p.packageID.ToLower().Trim() == packageID)
			{
				return p;
			}
		}

		throw new UnityException("Package with ID = " + packageID + " not found");
	}

	public LevelInfo GetLevel(String sceneName)
	{
		foreach(PackageInfo p in packages)
		{
			foreach(LevelInfo l in p.levels)
			{
				// Uses an exact, case-sensitive scene match; the first hit wins, and null is
				// returned when there is none.
				if(l.scene == sceneName) return l;
			}
		}

		return null;
	}

	public void Clear()
	{
		foreach(PackageInfo p in packages)
		{
			p.Clear();
		}
		// Saves PlayerPrefs so the keys deleted by each level's Clear are written out.
		PlayerPrefs.Save();
	}

	public int CalculateScores()
	{
		int sum = 0;

		foreach(PackageInfo p in packages)
		{
			sum += p.CalculateScores();
		}

		return sum;
	}

	public int GetHighestScore()
	{
		int max = 0;
		
		foreach(PackageInfo p in packages)
		{
			max = Mathf.Max(max, p.GetHighestScore());
		}
		
		return max;
	}

	public int LevelCounts
	{
		get
		{
			int sum = 0;
			foreach(PackageInfo p in packages)
			{
				sum += p.levels.Length;
			}
			return sum;
		}
	}

	public string GetFullVersionUrl()
	{
		return GetFullVersionUrl(bundleID, appstoreID);
	}

	public bool IsShowAd
	{
		get
		{
			return false;
		}
	}

	public static String GetFullVersionUrl(string marketId, string appstoreID)
	{
		return String.Format("market://details?id={0}", marketId);
	}

}
