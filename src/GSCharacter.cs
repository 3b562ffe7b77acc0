using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The rider: wears one part of each group as children named after their prefabs; config lists
/// their names, comma-separated.
/// </summary>
public class GSCharacter : MonoBehaviour
{
	public string config;

	/// <summary>
	/// Setting it takes off every part and puts on the parts it names.
	/// </summary>
	public string Config
	{
		get
		{
			return config;
		}
		set
		{
			foreach (GSRiderPart part in GetParts())
				DestroyImmediate(part.gameObject);
			config = string.Empty;
			foreach (string name in SplitConfig(value))
			{
				foreach (GSRiderPart.Group group in Enum.GetValues(typeof(GSRiderPart.Group)))
				{
					GSRiderPart part = GSRiderPart.Load(group, name);
					if (part)
					{
						AddPart(part);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts on a copy of the part in place of the worn part of its group.
	/// </summary>
	public void AddPart(GSRiderPart part)
	{
		GSRiderPart copy = (GSRiderPart)Instantiate(part);
		copy.gameObject.name = part.gameObject.name;
		foreach (GSRiderPart worn in GetParts())
		{
			if (worn.group == part.group)
				DestroyImmediate(worn.gameObject);
		}
		Transform t = copy.transform;
		t.parent = transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		config = string.Join(",", GetParts().OrderBy(p => p.group).Select(p => p.gameObject.name).ToArray());
	}

	public GSRiderPart[] GetParts()
	{
		return GetComponentsInChildren<GSRiderPart>();
	}

	public static string[] SplitConfig(string config)
	{
		return (config ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(s => s.Trim()).ToArray();
	}
}
