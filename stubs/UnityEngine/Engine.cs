// Stand-in for the Unity engine: the frame loop (stand-in only: Engine.Step, Run, Reset, NewPrefab), engine messages
// looked up by name, coroutines, invokes, activation and destruction; and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Real seconds of one frame.</summary>
		internal const double FrameTime = 1.0 / 30;

		/// <summary>Every root GameObject, in the scene or a prefab.</summary>
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static long tick;

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float rate;
		}

		/// <summary>A GameObject outside the scene: its components get no engine messages, Find and LoadLevel skip it.</summary>
		public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

		/// <summary>One frame: pending Starts, FixedUpdate (per fixedDeltaTime of scaled time), Update, coroutines and invokes, LateUpdate,
		/// end-of-frame coroutines, deferred destroys, then the levels loaded during the frame.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			Time.fixedAcc += Time.deltaTime;
			while (Time.fixedAcc >= Time.fixedDeltaTime - 1e-6)
			{
				Time.fixedAcc -= Time.fixedDeltaTime;
				Time.inFixedUpdate = true;
				CallAll("FixedUpdate");
				Time.inFixedUpdate = false;
				Resume(c => c.wait is WaitForFixedUpdate);
			}
			RunStarts();
			CallAll("Update");
			Resume(Due);
			RunInvokes();
			RunStarts();
			CallAll("LateUpdate");
			Resume(c => c.wait is WaitForEndOfFrame);
			FlushDestroys();
			Application.FinishLoads();
			Input.EndFrame();
		}

		/// <summary>Steps for that many real seconds (30 frames a second, rounded up).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Destroys every object, asset and scene; time, input, screen, PlayerPrefs, Messenger and billing start over.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			Resources.Clear();
			roots.Clear();
			pendingDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			Application.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			AudioListener.volume = 1f;
			PlayerPrefs.Reset();
			global::Messenger.Reset();
			global::CmBillingAndroid.Reset();
		}

		/// <summary>Stand-in only: a message with one argument to every script on the active scene objects, as the player
		/// sends OnApplicationPause.</summary>
		public static void SendAll(string message, object value)
		{
			Send(SceneObjects(), message, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Active scene objects, parents before children.</summary>
		internal static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				if (!root.prefab) Walk(root, list);
			return list;
		}

		static void Walk(GameObject go, List<GameObject> list)
		{
			if (!go.activeSelf || go.destroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.children) Walk(child.gameObject, list);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.running)
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		internal static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.running) Call(mb, message);
		}

		/// <summary>Awake (first time) and OnEnable for the scripts on a subtree that became active.</summary>
		internal static void Activate(GameObject root)
		{
			var list = new List<GameObject>();
			Walk(root, list);
			foreach (GameObject go in list)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) Wake(mb);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.running) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.running)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		/// <summary>OnDisable for the scripts on a subtree that became inactive; their coroutines and invokes stop.</summary>
		static void Deactivate(GameObject root)
		{
			var list = new List<GameObject>();
			Descend(root, list);
			foreach (GameObject go in list)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) Disable(mb);
		}

		internal static void Descend(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) Descend(child.gameObject, list);
		}

		static void Disable(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			CancelInvokes(mb, null);
			if (!mb.onEnabled) return;
			mb.onEnabled = false;
			Call(mb, "OnDisable");
		}

		/// <summary>After SetActive or reparenting: activates or deactivates the object as it entered or left the running scene.</summary>
		internal static void Refresh(GameObject go, bool wasRunning)
		{
			bool now = go.running;
			if (now && !wasRunning) Activate(go);
			else if (!now && wasRunning) Deactivate(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject is null || !mb.awoken || !mb.gameObject.running) return;
			if (mb.enabled && !mb.onEnabled)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
			else if (!mb.enabled && mb.onEnabled)
			{
				mb.onEnabled = false;
				Call(mb, "OnDisable");
			}
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		/// <summary>OnDisable and OnDestroy, then the object (with its children and components) counts as null.</summary>
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.running) Deactivate(go);
				var list = new List<GameObject>();
				Descend(go, list);
				go.destroyed = true;
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				Transform parent = go.transform.parent;
				if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
				else roots.Remove(go);
				foreach (GameObject g in list)
				{
					g.destroyed = true;
					foreach (Component c in g.components)
					{
						if (c is MonoBehaviour mb) Disable(mb);
						c.destroyed = true;
					}
				}
			}
			else if (o is Component c)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// ---- messages by name ----

		/// <summary>The instance methods of that name with at most one parameter, most derived first.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (methods.TryGetValue((type, name), out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		/// <summary>A method taking the value (when one is given), else a parameterless one.</summary>
		static MethodInfo Pick(Type type, string name, object value)
		{
			MethodInfo[] all = Methods(type, name);
			if (value is not null)
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				}
			foreach (MethodInfo m in all)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		/// <summary>Sends an engine message (a parameterless method of that name, any visibility).</summary>
		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Pick(mb.GetType(), message, null);
			if (m != null) Invoke(mb, m, null);
		}

		/// <summary>Runs a script method: an IEnumerator result runs as a coroutine, an exception is logged.</summary>
		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		/// <summary>SendMessage to every script on the active target objects (disabled scripts too).</summary>
		internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					MethodInfo m = Pick(mb.GetType(), name, value);
					if (m == null) continue;
					received = true;
					Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!mb.gameObject.running)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, routine = routine };
			routines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Advance(Coroutine co)
		{
			while (true)
			{
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co.done) return;
				if (!more)
				{
					Finish(co);
					return;
				}
				object wait = co.routine.Current;
				if (wait is Coroutine inner && inner.done) continue;
				co.wait = wait;
				co.frame = Time.frameCount;
				co.stamp = tick;
				if (wait is WaitForSeconds w) co.until = Time.now + w.seconds;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
			foreach (Coroutine waiting in routines.ToArray())
				if (!waiting.done && ReferenceEquals(waiting.wait, co)) Advance(waiting);
		}

		/// <summary>Whether a coroutine resumes in the frame's coroutine phase (not in the same frame it yielded).</summary>
		static bool Due(Coroutine co)
		{
			object wait = co.wait;
			if (wait is WaitForFixedUpdate || wait is WaitForEndOfFrame || co.frame >= Time.frameCount) return false;
			if (wait is WaitForSeconds) return Time.now >= co.until - 1e-5;
			if (wait is Coroutine inner) return inner.done;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			long phase = ++tick;
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.stamp < phase && due(co)) Advance(co);
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			routines.RemoveAll(co =>
			{
				if (!ReferenceEquals(co.owner, mb)) return false;
				co.done = true;
				return true;
			});
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = mb, method = method, at = Time.now + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, mb) && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.now < inv.at - 1e-5) continue;
				if (inv.rate > 0) inv.at += inv.rate;
				else invokes.Remove(inv);
				if (inv.owner.destroyed) continue;
				MethodInfo m = Pick(inv.owner.GetType(), inv.method, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Invoke(inv.owner, m, null);
			}
		}
	}

	/// <summary>Simulated time: only the engine loop advances it, 1/30 s of real time a frame, scaled by timeScale.</summary>
	public static class Time
	{
		internal static double now, real, fixedAcc;
		internal static bool inFixedUpdate;
		static float delta;

		public static float time { get { return (float)now; } }
		/// <summary>The scaled frame time (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime { get { return inFixedUpdate ? fixedDeltaTime : delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			double d = Engine.FrameTime * timeScale;
			frameCount++;
			real += Engine.FrameTime;
			now += d;
			delta = (float)d;
		}

		internal static void Reset()
		{
			now = real = fixedAcc = 0;
			delta = 0;
			inFixedUpdate = false;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
