// Stand-in for the Unity engine: legacy Animation and AnimationState. No curves are applied; a state's time runs
// with the scaled game time (Time.time) while it plays and it stops at either end (WrapMode Once: time back to 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		float baseTime, baseAt, _speed = 1f;
		bool playing;

		internal string name;
		/// <summary>Clip length in seconds (no clips here: 1 s unless set).</summary>
		public float length = 1f;

		/// <summary>True while playing and inside the clip; at an end the state stops and rewinds.</summary>
		public bool isPlaying
		{
			get
			{
				if (playing)
				{
					float t = baseTime + (Time.time - baseAt) * _speed;
					if ((_speed >= 0f && t >= length) || (_speed < 0f && t <= 0f)) { playing = false; baseTime = 0f; }
				}
				return playing;
			}
		}

		public float time
		{
			get { return isPlaying ? baseTime + (Time.time - baseAt) * _speed : baseTime; }
			set { baseTime = value; baseAt = Time.time; }
		}

		public float speed
		{
			get { return _speed; }
			set { baseTime = time; baseAt = Time.time; _speed = value; }
		}

		internal void Play() { if (!isPlaying) { baseAt = Time.time; playing = true; } }
		internal void Stop() { playing = false; baseTime = 0f; }
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		/// <summary>The state of that name (made on first use, as there are no clips here).</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) { s = new AnimationState { name = name }; states.Add(s); }
				return s;
			}
		}

		public bool isPlaying { get { return states.Exists(s => s.isPlaying); } }

		/// <summary>Plays the first state (the default clip); false when there is none.</summary>
		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		/// <summary>Plays that state from its current time and stops the others.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states) if (o != s) o.Stop();
			s.Play();
			return true;
		}
	}
}
