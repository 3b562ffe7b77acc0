// Replacement for the NGUI kit: UIPanel and UIGrid.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>Clipping area: center x, y and size x, y.</summary>
	public Vector4 clipRange;

	/// <summary>The widgets below this panel (inactive ones too) that no nearer panel owns.</summary>
	public List<UIWidget> widgets
	{
		get
		{
			List<UIWidget> list = new List<UIWidget>();
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
			{
				Transform t = w.transform;
				while (t != null && t.GetComponent<UIPanel>() == null) t = t.parent;
				if (t == transform) list.Add(w);
			}
			return list;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	/// <summary>Orders the active children by name and puts them in a row, cellWidth apart.</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(i * cellWidth, 0f, children[i].localPosition.z);
	}
}
