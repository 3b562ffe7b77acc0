using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one clip of a set per call, taking the set's clips in turn.
/// </summary>
public static class SfxQueue
{
	private static readonly Dictionary<AudioClip[], int> next = new Dictionary<AudioClip[], int>();

	public static void PlayClipAtPoint(AudioClip[] clips, Vector3 position)
	{
		if (clips == null || clips.Length == 0)
		{
			return;
		}
		int index;
		next.TryGetValue(clips, out index);
		index %= clips.Length;
		next[clips] = index + 1;
		Sfx.PlayClipAtPoint(clips[index], position);
	}
}
