using UnityEngine;

/// <summary>
/// Player options kept in PlayerPrefs under the option's name; the sound options are on by default.
/// </summary>
public static class UserPrefs
{
	public enum Options
	{
		Music,
		Effects,
		Sound,
		Accelerometer,
		LargeButton
	}

	public static bool Get(Options option)
	{
		bool byDefault = option == Options.Music || option == Options.Effects || option == Options.Sound;
		return PlayerPrefs.GetInt(option.ToString(), byDefault ? 1 : 0) == 1;
	}

	public static void Set(Options option, bool value)
	{
		PlayerPrefs.SetInt(option.ToString(), value ? 1 : 0);
	}
}
