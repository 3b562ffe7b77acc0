// Stand-in for the Unity engine: Renderer, LineRenderer, Material and Texture (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials;
		[System.NonSerialized] bool instanced;

		/// <summary>This renderer's own copy of its first material (made on first use, named "... (Instance)").</summary>
		public Material material
		{
			get
			{
				if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[] { new Material { name = "Default-Material" } };
				if (!instanced && m_Materials[0] != null) m_Materials[0] = new Material(m_Materials[0]) { name = m_Materials[0].name + " (Instance)" };
				instanced = true;
				return m_Materials[0];
			}
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 1) };

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Count) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
			else m_Positions[index] = position;
		}

		/// <summary>Stand-in only: the position last set at that index.</summary>
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
	}
}
