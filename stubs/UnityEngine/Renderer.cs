// Stand-in for the Unity engine: Renderer, LineRenderer, Material and Texture (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material[] m_Materials;
		bool instanced;

		public Material[] sharedMaterials
		{
			get { return m_Materials == null ? new Material[0] : (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
		}

		public Material sharedMaterial
		{
			get { return m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
				instanced = false;
			}
		}

		/// <summary>This renderer's own copies of its materials (made on first use, named "... (Instance)").</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[] { new Material { name = "Default-Material" } };
					for (int i = 0; i < m_Materials.Length; i++)
						if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
					instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		[SerializeField] List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 1) };

		public void SetVertexCount(int count)
		{
			while (m_Positions.Count > count) m_Positions.RemoveAt(m_Positions.Count - 1);
			while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Count) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
			else m_Positions[index] = position;
		}

		/// <summary>Stand-in only: the position last set at that index.</summary>
		public Vector3 GetPosition(int index) { return m_Positions[index]; }

		/// <summary>Stand-in only: the number of positions.</summary>
		public int vertexCount { get { return m_Positions.Count; } }
	}
}
