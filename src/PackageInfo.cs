/*
 * A level pack that holds its levels, free-level count and unlock item, and reads its progress
 * from the profile by packageID on every access.
 */
using System;
using UnityEngine;

[Serializable]
public class PackageInfo 
{
	public String packageID;
	public String title;
	public String spriteName;
	public Color packageColor;

	public LevelInfo[] levels;
	public int freeLevelsCount;
	public GSInappItem unlock;
	public bool isFree;
	
	UserProfile.PackageResults results
	{
		get
		{
			return GSApp.UserProfile.GetPackage(packageID);
		}
	}

	/// <summary>
	/// Must run before any level uses its package; the first access to ProductInfo.Instance calls
	/// it.
	/// </summary>
	public void Initialize()
	{
		foreach(LevelInfo i in levels)
		{
			i.package = this;
		}
	}
	
	public bool IsBought
	{
		get
		{
			// Counts as bought with no unlock item, or when that item or either all-packs item is
			// bought.
			return unlock == null || unlock.IsBought || ProductInfo.Instance.unlockAllPacks.IsBought || ProductInfo.Instance.unlockAllPacksSpecialOffer.IsBought;
		}
	}

	public int PassedLevel
	{
		get
		{
			return results.PassedLevel;
		}
		set
		{
			results.PassedLevel = value;
			GSApp.UserProfile.ForcePackageChange();
		}
	}

	public bool IsBoughtLevel(int index)
	{
		return IsBought || index < freeLevelsCount;
	}
	
	public bool CanPlayLevel(int index)
	{
		// Playable when free, or in range and either reached or unlocked. For example, with
		// freeLevelsCount 2 and PassedLevel 3, index 3 plays and index 5 plays only if unlocked.
		return index < freeLevelsCount || (index >= 0 && levels.Length > index && (PassedLevel >= index || 
		                                                                           levels[index].Unlocked));
	}

	public int GetUnlockPrice(LevelInfo level)
	{
		if (level.Unlocked)
			return 0;
		// Costs 500 coins per level past PassedLevel; for example, index 5 with PassedLevel 2
		// costs 1500.
		return Mathf.Max(0, level.index-PassedLevel)*500;
		
	}

	public void Clear()
	{
		foreach(LevelInfo l in levels)
		{
			l.Clear();
		}
		PassedLevel = 0;
	}

	public int CalculateScores()
	{
		int sum = 0;

		foreach(LevelInfo l in levels)
		{
			sum += l.BestPoints;
		}

		return sum;
	}

	public int GetHighestScore()
	{
		int max = 0;

		foreach(LevelInfo l in levels)
		{
			max = Mathf.Max(max, l.BestPoints);
		}
		
		return max;
	}
}
