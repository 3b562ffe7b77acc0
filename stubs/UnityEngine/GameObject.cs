// Stand-in for the Unity engine: GameObject (components, activation, component lookups, messages by name, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>Outside the scene (a prefab or loaded asset): no engine messages.</summary>
		internal bool prefab;
		/// <summary>Kept by DontDestroyOnLoad.</summary>
		internal bool keep;
		internal bool activeRaw = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform();
			transform.Attach(this);
			Engine.roots.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return activeRaw; } }

		public bool activeInHierarchy
		{
			get { return activeRaw && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Active in the scene: gets engine messages.</summary>
		internal bool running { get { return !prefab && !destroyed && activeInHierarchy; } }

		/// <summary>Activating runs Awake (first time) and OnEnable; deactivating runs OnDisable and stops coroutines and invokes.</summary>
		public void SetActive(bool value)
		{
			if (activeRaw == value) return;
			bool was = running;
			activeRaw = value;
			Engine.Refresh(this, was);
		}

		internal void SetPrefab(bool value)
		{
			prefab = value;
			foreach (Transform child in transform.children) child.gameObject.SetPrefab(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component ([RequireComponent] types first); on an active scene object Awake and OnEnable run at once.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t is not null && GetComponent(t) == null) AddComponent(t);
			if (componentType == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.Attach(this);
			Serialized.FillNulls(c, 0);
			if (running && c is MonoBehaviour mb) Engine.Wake(mb);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		/// <summary>The components on this object and below it (only active objects unless includeInactive).</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(typeof(T), includeInactive, list);
			var result = new T[list.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
			return result;
		}

		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name (any visibility) on every script of this object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(new List<GameObject> { this }, methodName, value, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>SendMessage to this object and every object below it.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			var targets = new List<GameObject>();
			Engine.Descend(this, targets);
			Engine.Send(targets, methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		/// <summary>SendMessage to this object and each of its parents.</summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var targets = new List<GameObject>();
			for (Transform t = transform; t is not null; t = t.parent) targets.Add(t.gameObject);
			Engine.Send(targets, methodName, value, options);
		}

		/// <summary>The first active scene object of that name, or at the end of that "/"-path ("/" first: from a root).</summary>
		public static GameObject Find(string name)
		{
			var parts = new List<string>(name.Split('/', StringSplitOptions.RemoveEmptyEntries));
			if (parts.Count == 0) return null;
			foreach (GameObject go in Engine.SceneObjects())
			{
				Transform t = go.transform;
				int i = parts.Count - 1;
				for (; i >= 0 && t is not null && t.name == parts[i]; i--) t = t.parent;
				if (i < 0 && (!name.StartsWith("/") || t is null)) return go;
			}
			return null;
		}
	}
}
