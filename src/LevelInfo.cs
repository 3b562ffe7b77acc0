/*
 * Holds one level's data and stats, keyed by its scene name in the user profile, in PlayerPrefs
 * and in a shadow file under persistentDataPath. Results are read lazily from the profile and
 * cached until Clear. Report writes a finished run into them and moves the owning package's
 * progress forward. The package reference is set by PackageInfo.Initialize and must be present
 * before Unlock, Title, IsBought, CanPlay, GetUnlockPrice or Report is used.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class LevelInfo
{
	public int Price = -1;
	private PackageInfo _package;
	public String scene;
	public int index;

	private int coins;
	public float avgTime;
	public GSUnlock UnlockCondition;

	/// <summary>
	/// Unlocks every level of the package from index 0 up to and including this one; for example,
	/// index 2 unlocks 0, 1 and 2.
	/// </summary>
	public static void Unlock(LevelInfo levelInfo)
	{
		for(int i = 0; i <= levelInfo.index; i ++)
		{
			levelInfo.package.levels[i].Unlocked = true;
		}
	}

	UserProfile.LevelResults _results;
	/// <summary>
	/// Fetched from the profile on first read and then kept; Clear sets it to null so the next read
	/// fetches again.
	/// </summary>
	UserProfile.LevelResults results
	{
		get
		{
			if(_results == null)
			{
				_results = GSApp.UserProfile.GetLevel(scene);
			}
			return _results;
		}
	}

	public PackageInfo package
	{
		get
		{
			return _package;
		}
		set
		{
			_package = value;		
		}
	}

	public string Title
	{
		get
		{
			// The number is 1-based, so index 0 gives the package title followed by "#1".
			return _package.title + "#" + (index+1);
		}
	}

	public float BestTime
	{
		get
		{
			return results.Time;
		}
		
		private set
		{
			results.Time = value;
		}
	}

	public bool IsPassed
	{
		get
		{
			return results.IsPassed;
		}
		
		private set
		{
			results.IsPassed = value;
		}
	}

	public bool Unlocked
	{
		get
		{
			return GSApp.UserProfile.FindLevel(scene);
		}
		
		// Only adding is possible: true adds the results record if the profile lacks this scene,
		// and false changes nothing.
		set
		{
			if(value && !GSApp.UserProfile.FindLevel(scene))
			{
				GSApp.UserProfile.AddLevel(results);
			}
		}
	}
	public string Bike
	{
		get
		{
			string bike = PlayerPrefs.GetString(scene + "Bike", "Bike1");
			// A stored empty string also falls back to "Bike1".
			if(string.IsNullOrEmpty(bike)) bike = "Bike1";
			return bike;
		}
	}

	public int GetUnlockPrice()
	{
		return package.GetUnlockPrice(this);
	}

	public int BestPoints
	{
		get
		{
			return results.Points;
		}
		private set
		{
			results.Points = value;
		}
	}

	public GSBonusPositions Stars
	{
		get
		{
			return results.Stars;
		}
		
		private set
		{
			results.Stars = value;
		}
	}

	/// <summary>
	/// Holds the coins from the last Report call only; this value is not stored in the profile.
	/// </summary>
	public int Coins
	{
		get
		{
			return coins;
		}
	}

	public bool IsClearVictory
	{
		get
		{
			return results.IsClear;
		}
		private set
		{
			results.IsClear = value;
		}
	}

	public string Shadow
	{
		get
		{
			string path = Path.Combine(Application.persistentDataPath, scene + "Shadow.txt");
			if(File.Exists(path))
			{
				Debug.Log(path + " exists");
				return File.ReadAllText(path, System.Text.Encoding.ASCII);
			}
			else
			{
				Debug.Log(path + " not exists");
				return string.Empty;
			}
		}
	}

	public bool HasShadow
	{
		get
		{
			string path = Path.Combine(Application.persistentDataPath, scene + "Shadow.txt");
			return File.Exists(path);
		}
	}
	
	public bool IsBought
	{
		get
		{
			return package.IsBoughtLevel(index);
		}
	}
	
	public bool CanPlay
	{
		get
		{
			return package.CanPlayLevel(index);
		}
	}
	
	public string Character
	{
		get
		{
			return PlayerPrefs.GetString(scene + "Character", GSApp.Character);
		}
	}

	public void Clear()
	{
		PlayerPrefs.DeleteKey(scene + "LastTime");
		PlayerPrefs.DeleteKey(scene + "BestTime");
		PlayerPrefs.DeleteKey(scene + "Passed");
		PlayerPrefs.DeleteKey(scene + "LastPoints");
		PlayerPrefs.DeleteKey(scene + "BestPoints");
		PlayerPrefs.DeleteKey(scene + "BonusCount");
		PlayerPrefs.DeleteKey(scene + "Stars");
		PlayerPrefs.DeleteKey(scene + "LastStars");
		PlayerPrefs.DeleteKey(scene + "LastClearVictory");
		PlayerPrefs.DeleteKey(scene + "IsClearVictory");
		PlayerPrefs.DeleteKey(scene + "Character");
		
		string path = Path.Combine(Application.persistentDataPath, scene + "Shadow.txt");
		if(File.Exists(path))
		{
			File.Delete(path);
		}
		
		_results = null;
	}

	/// <summary>
	/// Records a finished run and returns its points: marks the level passed, adds coins to the
	/// wallet, keeps the better stars, time and points, and raises the package's PassedLevel to at
	/// least index + 1. Setting IsPassed first loads _results, so the later AddLevel gets a
	/// non-null record.
	/// </summary>
	public int Report(float distance, float time, GSBonusPositions stars, int coins, bool clearVictory)
	{
		IsPassed = true;
		int points = GSApp.CalculateScores(distance, time, avgTime);
		GSApp.Moneys += coins;
		this.coins = coins;

		// Stars are replaced only by a set with more flags.
		if(EnumExtensions.GetFlagsCount(Stars) < EnumExtensions.GetFlagsCount(stars))
		{
			Stars = stars;
		}

		// A BestTime of 0 means no time yet, so any time replaces it.
		if(time < BestTime || BestTime == 0)
		{
			BestTime = time;
		}

		if(points > BestPoints)
		{
			BestPoints = points;
		}

		IsClearVictory = IsClearVictory || clearVictory;

		// Convert.ToInt32 rounds to the nearest integer, with halves going to even; for example,
		// 12.5 becomes 12.
		GSApp.PlayingTimeIncrease(Convert.ToInt32(time));

		package.PassedLevel = Mathf.Max(package.PassedLevel, index + 1);

		if(!GSApp.UserProfile.FindLevel(scene))
		{
			GSApp.UserProfile.AddLevel(_results);
		}

		GSApp.UserProfile.ForceLevelChange();

		return points;
	}
}
