using UnityEngine;

/// <summary>
/// Background music: one looping AudioSource on an object kept across scene loads.
/// </summary>
public static class Music
{
	private static AudioSource source;

	/// <summary>
	/// Plays the clip in a loop when the Music option is on; otherwise, or for no clip, the music
	/// stops.
	/// </summary>
	public static void PlayMusic(AudioClip clip)
	{
		if (!source)
		{
			GameObject obj = new GameObject("Music");
			Object.DontDestroyOnLoad(obj);
			source = obj.AddComponent<AudioSource>();
			source.loop = true;
		}
		source.Stop();
		source.clip = clip;
		if (clip && UserPrefs.Get(UserPrefs.Options.Music))
		{
			source.Play();
		}
	}
}
