using UnityEngine;

/// <summary>
/// One-shot sound effects, heard only when the Effects option is on.
/// </summary>
public static class Sfx
{
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
	{
		if (clip && UserPrefs.Get(UserPrefs.Options.Effects))
		{
			AudioSource.PlayClipAtPoint(clip, position);
		}
	}
}
