// Stand-in for the Unity engine: Resources, reading <dataPath>/Resources: <path>.txt as a TextAsset, <path>.json as a
// prefab ({"name", "position", "components": {"Type": {fields}}, "children": [...]}) or a
// ScriptableObject (an object of its fields). The same path always gives the same object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>The asset at that path; for a component type, that component of the prefab.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path.Replace('\\', '/').Trim('/');
			Object asset;
			if (!cache.TryGetValue(key, out asset) || !asset) asset = Read(key, systemTypeInstance);
			if (!asset) return null;
			if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		/// <summary>Every asset of that type in the folder and its subfolders, sorted by path.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var result = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return result.ToArray();
			var keys = new SortedSet<string>(StringComparer.Ordinal);
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
				if (file.EndsWith(".json") || file.EndsWith(".txt"))
					keys.Add(Path.ChangeExtension(Path.GetRelativePath(Root, file), null).Replace('\\', '/'));
			foreach (string key in keys)
			{
				Object o = Load(key, systemTypeInstance);
				if (o) result.Add(o);
			}
			return result.ToArray();
		}

		/// <summary>Nothing to unload here.</summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		internal static void Clear()
		{
			foreach (Object o in cache.Values) Engine.DestroyNow(o);
			cache.Clear();
		}

		static Object Read(string key, Type type)
		{
			string json = Path.Combine(Root, key + ".json"), txt = Path.Combine(Root, key + ".txt");
			if (type != typeof(TextAsset) && File.Exists(json)) return ReadJson(key, json, type);
			if (!File.Exists(txt)) return null;
			var text = new TextAsset();
			text.bytes = File.ReadAllBytes(txt);
			text.name = Path.GetFileName(key);
			return cache[key] = text;
		}

		static Object ReadJson(string key, string file, Type type)
		{
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options))
			{
				JsonElement e = doc.RootElement;
				var loader = new Loader(key);
				if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("components", out _))
				{
					GameObject go = loader.Prefab(e, Path.GetFileName(key), null);
					cache[key] = go;
					loader.Fix();
					return go;
				}
				// A ScriptableObject asked for without its type, as Load(path) does, gives null
				// and an error here, while Unity's Resources.Load(path) returns the asset.
				if (!typeof(ScriptableObject).IsAssignableFrom(type))
				{
					Debug.LogError("Resources: " + key + " is a ScriptableObject; load it with its type.");
					return null;
				}
				ScriptableObject asset = ScriptableObject.CreateInstance(type);
				asset.name = Path.GetFileName(key);
				cache[key] = asset;
				loader.Fill(asset, e);
				loader.Fix();
				return asset;
			}
		}

		internal static Type FindType(string name)
		{
			Type type;
			if (types.TryGetValue(name, out type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (type != null && typeof(Component).IsAssignableFrom(type)) break;
				type = null;
			}
			if (type != null) types[name] = type;
			return type;
		}

		/// <summary>Builds one asset from JSON; references by path inside a prefab are set once the prefab is built.</summary>
		sealed class Loader
		{
			readonly string key;
			GameObject root;
			readonly List<Action> fixups = new List<Action>();

			public Loader(string key) { this.key = key; }

			public void Fix()
			{
				foreach (Action a in fixups) a();
				fixups.Clear();
			}

			public GameObject Prefab(JsonElement e, string defaultName, Transform parent)
			{
				JsonElement v;
				var go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : defaultName, true);
				if (root is null) root = go;
				if (parent is not null) go.transform.SetParent(parent, false);
				if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), null, "position");
				if (e.TryGetProperty("components", out v))
					foreach (JsonProperty p in v.EnumerateObject())
					{
						Type t = FindType(p.Name);
						if (t is null)
						{
							Debug.LogError("Resources " + key + ": unknown component type " + p.Name);
							continue;
						}
						Component c = null;
						foreach (Component x in go.components)
							if (x.GetType() == t) c = x;
						Fill(c ?? go.AddComponent(t), p.Value);
					}
				if (e.TryGetProperty("children", out v))
					foreach (JsonElement child in v.EnumerateArray()) Prefab(child, "GameObject", go.transform);
				return go;
			}

			/// <summary>Sets the fields (public or [SerializeField]) named in the JSON object.</summary>
			public void Fill(object target, JsonElement obj)
			{
				foreach (JsonProperty p in obj.EnumerateObject())
				{
					Type type;
					Action<object> set = Member(target, p.Name, out type);
					if (set == null) Debug.LogError("Resources " + key + ": " + target.GetType().Name + " has no field " + p.Name);
					else
						try { set(Value(p.Value, type, set, p.Name)); }
						catch (Exception ex) { Debug.LogError("Resources " + key + ": field " + p.Name + ": " + ex.Message); }
				}
				if (!target.GetType().IsValueType) Serialized.FillNulls(target, 0);
			}

			static Action<object> Member(object target, string name, out Type type)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(name, flags);
					if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					{
						type = f.FieldType;
						return v => f.SetValue(target, v);
					}
				}
				type = null;
				return null;
			}

			/// <summary>The JSON value converted to the type; a path to a prefab part is null now and set later by 'later'.</summary>
			object Value(JsonElement v, Type t, Action<object> later, string name)
			{
				switch (v.ValueKind)
				{
					case JsonValueKind.Null:
						return t.IsValueType ? Activator.CreateInstance(t) : null;
					case JsonValueKind.True:
					case JsonValueKind.False:
						return v.GetBoolean();
					case JsonValueKind.Number:
						if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
						return Convert.ChangeType(v.GetDouble(), t == typeof(object) ? typeof(double) : t, CultureInfo.InvariantCulture);
					case JsonValueKind.String:
						string s = v.GetString();
						if (t.IsEnum) return Enum.Parse(t, s, true);
						if (!typeof(Object).IsAssignableFrom(t)) return s;
						if (root is not null && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
						{
							GameObject prefab = root;
							fixups.Add(() => later(Resolve(prefab, s, t)));
							return null;
						}
						return Resources.Load(s, t);
					case JsonValueKind.Array:
						return Sequence(v, t, name);
				}
				if (typeof(Component).IsAssignableFrom(t))
				{
					Component c = Engine.NewPrefab(name).AddComponent(t);
					Fill(c, v);
					return c;
				}
				object o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t)
					: t == typeof(Color) ? new Color(0, 0, 0, 1) : Serialized.NewInstance(t);
				Fill(o, v);
				return o;
			}

			object Sequence(JsonElement v, Type t, string name)
			{
				bool isArray = t.IsArray;
				Type element = isArray ? t.GetElementType() : t.GetGenericArguments()[0];
				int n = v.GetArrayLength(), i = 0;
				Array array = Array.CreateInstance(element, n);
				IList list = isArray ? array : (IList)Activator.CreateInstance(t);
				foreach (JsonElement e in v.EnumerateArray())
				{
					int index = i++;
					Action<object> set = x => list[index] = x;
					if (!isArray) list.Add(element.IsValueType ? Activator.CreateInstance(element) : null);
					set(Value(e, element, set, name));
				}
				return list;
			}

			Object Resolve(GameObject prefab, string path, Type t)
			{
				Transform found = path.Length == 0 ? prefab.transform : prefab.transform.Find(path);
				if (found == null)
				{
					Debug.LogError("Resources " + key + ": no object " + path + " in " + prefab.name);
					return null;
				}
				return t == typeof(GameObject) ? (Object)found.gameObject : found.GetComponent(t);
			}
		}
	}
}
