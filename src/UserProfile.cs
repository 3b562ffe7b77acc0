using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress and purchases, all read from and written to PlayerPrefs on each access.
/// </summary>
public class UserProfile
{
	private const string levelsKey = "UnlockedLevels";
	private const string purchasesKey = "Purchases";

	/// <summary>
	/// Results of one level, under the per-scene keys that LevelInfo.Clear deletes.
	/// </summary>
	public class LevelResults
	{
		public readonly string Scene;

		public LevelResults(string scene)
		{
			Scene = scene;
		}

		public float Time
		{
			get { return PlayerPrefs.GetFloat(Scene + "BestTime", 0f); }
			set { PlayerPrefs.SetFloat(Scene + "BestTime", value); }
		}

		public bool IsPassed
		{
			get { return PlayerPrefs.GetInt(Scene + "Passed", 0) == 1; }
			set { PlayerPrefs.SetInt(Scene + "Passed", value ? 1 : 0); }
		}

		public int Points
		{
			get { return PlayerPrefs.GetInt(Scene + "BestPoints", 0); }
			set { PlayerPrefs.SetInt(Scene + "BestPoints", value); }
		}

		public GSBonusPositions Stars
		{
			get { return (GSBonusPositions)PlayerPrefs.GetInt(Scene + "Stars", 0); }
			set { PlayerPrefs.SetInt(Scene + "Stars", (int)value); }
		}

		public bool IsClear
		{
			get { return PlayerPrefs.GetInt(Scene + "IsClearVictory", 0) == 1; }
			set { PlayerPrefs.SetInt(Scene + "IsClearVictory", value ? 1 : 0); }
		}
	}

	/// <summary>
	/// Progress in one package, under "&lt;packageID&gt;PassedLevel".
	/// </summary>
	public class PackageResults
	{
		public readonly string PackageID;

		public PackageResults(string packageID)
		{
			PackageID = packageID;
		}

		/// <summary>
		/// Setting 0 (a package reset by PackageInfo.Clear) also forgets its unlocked levels.
		/// </summary>
		public int PassedLevel
		{
			get { return PlayerPrefs.GetInt(PackageID + "PassedLevel", 0); }
			set
			{
				PlayerPrefs.SetInt(PackageID + "PassedLevel", value);
				if (value == 0)
				{
					List<string> levels = Load(levelsKey);
					foreach (LevelInfo l in ProductInfo.Instance.GetPackage(PackageID).levels)
					{
						levels.Remove(l.scene);
					}
					Save(levelsKey, levels);
				}
			}
		}
	}

	public LevelResults GetLevel(string scene)
	{
		return new LevelResults(scene);
	}

	public PackageResults GetPackage(string packageID)
	{
		return new PackageResults(packageID);
	}

	/// <summary>
	/// Whether the level was added (unlocked or completed); the scenes are kept under "UnlockedLevels".
	/// </summary>
	public bool FindLevel(string scene)
	{
		return Load(levelsKey).Contains(scene);
	}

	public void AddLevel(LevelResults results)
	{
		List<string> levels = Load(levelsKey);
		if (!levels.Contains(results.Scene))
		{
			levels.Add(results.Scene);
			Save(levelsKey, levels);
		}
	}

	public void ForceLevelChange()
	{
		PlayerPrefs.Save();
	}

	public void ForcePackageChange()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Store IDs of the bought items, kept under "Purchases".
	/// </summary>
	public List<string> Purchases
	{
		get { return Load(purchasesKey); }
	}

	public void AddPurchase(string id)
	{
		List<string> purchases = Purchases;
		if (!string.IsNullOrEmpty(id) && !purchases.Contains(id))
		{
			purchases.Add(id);
			Save(purchasesKey, purchases);
			PlayerPrefs.Save();
		}
	}

	private static List<string> Load(string key)
	{
		return new List<string>(PlayerPrefs.GetString(key, string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}

	private static void Save(string key, List<string> values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values.ToArray()));
	}
}
