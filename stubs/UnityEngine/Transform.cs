// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale (Unity's legacy setter).</summary>
		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool keepWorld)
		{
			if (ReferenceEquals(value, _parent)) return;
			for (Transform t = value; t is not null; t = t._parent)
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make " + name + " a child of itself or of its children.");
					return;
				}
			GameObject go = gameObject;
			bool was = go.running;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent is not null) _parent.children.Remove(this);
			else Engine.roots.Remove(go);
			_parent = value;
			if (value is not null)
			{
				value.children.Add(this);
				go.SetPrefab(value.gameObject.prefab);
			}
			else Engine.roots.Add(go);
			if (keepWorld)
			{
				position = pos;
				rotation = rot;
				localScale = value is null ? scale : Divide(scale, value.lossyScale);
			}
			Engine.Refresh(go, was);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t._parent is not null) t = t._parent;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
		/// unlike Unity, which throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The child of that name, or at that "/"-path below this transform (inactive ones too).</summary>
		internal Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 point)
		{
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent is null ? point : _parent.TransformPoint(point);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			if (_parent is not null) point = _parent.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(localRotation) * (point - localPosition), localScale);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		/// <summary>Rotates by angle degrees about an axis in local space.</summary>
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>Legacy: rotates by angle degrees about a world axis through the transform's position.</summary>
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
	}
}
