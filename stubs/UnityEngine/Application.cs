// Stand-in for the Unity engine: Application (paths, level loading through registered scene builders, URLs, quit).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<(KeyValuePair<string, Action> scene, AsyncOperation op)> loads = new List<(KeyValuePair<string, Action> scene, AsyncOperation op)>();

		/// <summary>Settable: the player and tests point it at the folder holding Resources/.</summary>
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string loadedLevelName { get; private set; } = "";
		/// <summary>Stand-in only: set by Quit().</summary>
		public static bool quitRequested;

		/// <summary>Stand-in only: registers the builder of a scene, in build order (index = order).</summary>
		public static void RegisterScene(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			var entry = new KeyValuePair<string, Action>(name, build);
			if (i >= 0) scenes[i] = entry;
			else scenes.Add(entry);
		}

		/// <summary>At the end of the frame: destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadLevel(string name) { Queue(name, null); }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else loads.Add((scenes[index], null));
		}

		/// <summary>Loads the level at the end of the frame; the operation is done then.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Queue(name, op);
			return op;
		}

		static void Queue(string name, AsyncOperation op)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else loads.Add((scenes[i], op));
		}

		internal static void FinishLoads()
		{
			var list = loads.ToArray();
			loads.Clear();
			foreach (var load in list)
			{
				foreach (GameObject root in Engine.roots.ToArray())
					if (!root.prefab && !root.keep) Engine.DestroyNow(root);
				loadedLevelName = load.scene.Key;
				load.scene.Value();
				if (load.op != null) load.op.isDone = true;
			}
		}

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL " + url); }

		/// <summary>Sends OnApplicationQuit to the scripts, prints Quit and sets quitRequested.</summary>
		public static void Quit()
		{
			Engine.CallAll("OnApplicationQuit");
			Console.Out.WriteLine("Quit");
			quitRequested = true;
		}

		internal static void Reset()
		{
			scenes.Clear();
			loads.Clear();
			loadedLevelName = "";
			quitRequested = false;
		}
	}
}
