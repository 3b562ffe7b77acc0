// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener (nothing is heard: playing prints what it plays).
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			if (clip != null) Console.Out.WriteLine("Play " + clip.name);
		}

		public void Stop()
		{
			if (clip != null) Console.Out.WriteLine("Stop " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Console.Out.WriteLine("PlayClipAtPoint " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>Master volume, 0..1.</summary>
		public static float volume = 1f;
	}
}
