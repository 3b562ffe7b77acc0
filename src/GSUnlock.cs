using System;
using UnityEngine;

/// <summary>
/// Unlock requirement: a total-scores threshold, or a buyout recorded in PlayerPrefs under "Unlock&lt;id&gt;".
/// </summary>
[Serializable]
public class GSUnlock
{
	public string id;
	public int scores;

	public bool IsInitialized
	{
		get
		{
			return !string.IsNullOrEmpty(id);
		}
	}

	public bool IsUnlocked
	{
		get
		{
			return IsBought || ProductInfo.Instance.CalculateScores() >= scores;
		}
	}

	public bool IsBought
	{
		get
		{
			return PlayerPrefs.GetInt("Unlock" + id, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("Unlock" + id, value ? 1 : 0);
		}
	}

	public string GetDescription()
	{
		return string.Format(Localizator.Get(LocalizatorStrings.UnlockRequirement), scores);
	}
}
