// Stand-in for the Unity engine: Input (state set by the player and tests; stand-in only: PressKey,
// ReleaseMouseButton and the setters) and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static HashSet<int> upNext = new HashSet<int>(), up = new HashSet<int>();
		static Touch[] _touches = new Touch[0];

		/// <summary>Stand-in only: the key is down during the next Engine.Step() only.</summary>
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		/// <summary>Stand-in only: the mouse button is released during the next Engine.Step() only.</summary>
		public static void ReleaseMouseButton(int button) { upNext.Add(button); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return _touches; } set { _touches = value ?? new Touch[0]; } }
		public static int touchCount { get { return _touches.Length; } }
		public static DeviceOrientation deviceOrientation { get; set; }
		public static Vector3 acceleration { get; set; }

		internal static void BeginFrame()
		{
			keys = keysNext;
			keysNext = new HashSet<KeyCode>();
			up = upNext;
			upNext = new HashSet<int>();
		}

		internal static void EndFrame()
		{
			keys.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			keysNext.Clear();
			keys.Clear();
			upNext.Clear();
			up.Clear();
			_touches = new Touch[0];
			mousePosition = default(Vector3);
			deviceOrientation = DeviceOrientation.Unknown;
			acceleration = default(Vector3);
		}
	}

	/// <summary>A screen 800 pixels wide at 160 dpi; the settings the scripts change are kept.</summary>
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool fullScreen { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		static Screen() { Reset(); }

		internal static void Reset()
		{
			sleepTimeout = -2;
			orientation = ScreenOrientation.LandscapeLeft;
			fullScreen = true;
			autorotateToPortrait = autorotateToPortraitUpsideDown = true;
			autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
	}
}
