// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener (nothing is heard: playing prints what it plays).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		float startTime = -1f;

		/// <summary>Playing from Play until Stop, or until a non-looping clip of known length has run out.</summary>
		public bool isPlaying
		{
			get { return startTime >= 0f && clip != null && (loop || clip.length <= 0f || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			if (clip == null) return;
			startTime = Time.time;
			Console.Out.WriteLine("Play " + clip.name);
		}

		public void Stop() { startTime = -1f; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip != null) Console.Out.WriteLine("PlayClipAtPoint " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>Master volume, 0..1.</summary>
		public static float volume = 1f;
		public static bool pause;
	}
}
