// Stand-in for the Unity engine: Object (destroyed objects compare equal to null), Destroy, Instantiate,
// FindObjectOfType, and Unity's rules for serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) || b.destroyed;
			if (ReferenceEquals(b, null)) return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		/// <summary>Keeps the object's root GameObject when a level is loaded.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component c ? c.gameObject : null);
			if (go is not null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>The first component of that type on an active scene object.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		/// <summary>
		/// A GameObject (or a component's GameObject) is copied with its children and components, references inside
		/// the original remapped to the copy; the copy lives in the scene. Other objects are copied field by field.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original is Component oc ? oc.gameObject : null);
			if (source is null)
			{
				Object copy = (Object)Serialized.NewInstance(original.GetType());
				Serialized.CopyFields(original, copy, null, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				Serialized.CopyFields(pair.Key, pair.Value, map, 0);
				if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
				Serialized.FillNulls(pair.Value, 0);
			}
			root.name = source.name + "(Clone)";
			root.SetPrefab(false);
			if (root.running) Engine.Activate(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, true) { tag = source.tag };
			copy.activeRaw = source.activeSelf;
			Transform from = source.transform, to = copy.transform;
			if (parent is not null) to.SetParent(parent, false);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Serialized.NewInstance(c.GetType());
				n.Attach(copy);
				map[c] = n;
			}
			foreach (Transform child in from.children) CopyTree(child.gameObject, to, map);
			return copy;
		}
	}

	/// <summary>
	/// Unity's serialization rules: a script keeps its public and [SerializeField] fields of serializable types;
	/// the stand-in's own component types keep all their fields.
	/// </summary>
	internal static class Serialized
	{
		struct Field { public FieldInfo info; public bool serialized; }

		static readonly Dictionary<Type, Field[]> cache = new Dictionary<Type, Field[]>();
		static readonly HashSet<Type> engineBases = new HashSet<Type> {
			typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
			typeof(ScriptableObject), typeof(GameObject), typeof(Transform) };

		static Field[] Fields(Type type)
		{
			Field[] fields;
			if (cache.TryGetValue(type, out fields)) return fields;
			var list = new List<Field>();
			for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					bool kept = (f.Attributes & FieldAttributes.NotSerialized) == 0;
					bool serialized = (f.IsPublic && kept || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType);
					if (serialized || stub && kept) list.Add(new Field { info = f, serialized = serialized });
				}
			}
			return cache[type] = list.ToArray();
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Only the element type is tested, so jagged arrays and Lists of arrays or Lists pass
			// here, while Unity does not serialize nested containers.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(object).Assembly || t.IsInterface || t.IsAbstract || t.IsGenericType
				|| typeof(Delegate).IsAssignableFrom(t)) return false;
			// Any non-generic value type outside the core library counts as serializable here,
			// while Unity serializes a custom struct only when it carries [Serializable].
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>A serializable class that is not an engine object (kept by value).</summary>
		static bool IsPlainClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !t.IsArray && !IsList(t) && !typeof(Object).IsAssignableFrom(t) && IsSerializable(t);
		}

		internal static object NewInstance(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>Copies the kept fields; engine objects found in the map are replaced by their copies.</summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (Field f in Fields(from.GetType()))
				f.info.SetValue(to, Copy(f.info.GetValue(from), map, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				return map != null && map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(Copy(e, map, depth));
				return r;
			}
			// Nested plain classes are copied, and in FillNulls created, at most seven levels deep
			// here; Unity's serializer stops at a depth of ten.
			if (depth < 7 && IsPlainClass(t))
			{
				object r = NewInstance(t);
				CopyFields(v, r, map, depth + 1);
				return r;
			}
			return v;
		}

		/// <summary>Absent serialized strings, arrays, Lists and [Serializable] class fields become "", empty, new.</summary>
		internal static void FillNulls(object o, int depth)
		{
			foreach (Field f in Fields(o.GetType()))
			{
				if (!f.serialized) continue;
				Type t = f.info.FieldType;
				object v = f.info.GetValue(o);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t)) v = Activator.CreateInstance(t);
					else if (depth < 7 && IsPlainClass(t)) v = NewInstance(t);
					else continue;
					f.info.SetValue(o, v);
				}
				if (depth < 7 && IsPlainClass(t)) FillNulls(v, depth + 1);
			}
		}
	}
}
