using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A rider outfit part (Resources/Parts/&lt;Group&gt;/&lt;Name&gt;). The same prefab serves the store and
/// the rider, who wears copies named after it; price 0 counts as owned.
/// </summary>
public class GSRiderPart : MonoBehaviour
{
	public enum Group { Head, Body }

	public Group group;
	public int price;
	public string title;
	public Texture icon;

	/// <summary>
	/// Bought parts are recorded in PlayerPrefs under "&lt;part name&gt;Bought".
	/// </summary>
	public bool IsBought
	{
		get
		{
			return price <= 0 || PlayerPrefs.GetInt(gameObject.name + "Bought", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(gameObject.name + "Bought", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Whether the saved rider config (GSApp.Character) names this part.
	/// </summary>
	public bool IsWeared
	{
		get
		{
			return Array.IndexOf(GSCharacter.SplitConfig(GSApp.Character), gameObject.name) >= 0;
		}
	}

	public GSUnlockComponent UnlockComponent
	{
		get
		{
			return GetComponent<GSUnlockComponent>();
		}
	}

	public int BackPrice
	{
		get
		{
			return price / 2;
		}
	}

	/// <summary>
	/// The store prefab of the same name.
	/// </summary>
	public GSRiderPart GetUIPart()
	{
		return Load(group, gameObject.name);
	}

	public bool CanBuy()
	{
		return !IsBought && (!UnlockComponent || UnlockComponent.Unlock.IsUnlocked);
	}

	public bool CanSell()
	{
		return IsBought && !IsWeared && price > 0;
	}

	/// <summary>
	/// The store parts of a group, cheapest first.
	/// </summary>
	public static List<GSRiderPart> LoadParts(Group group)
	{
		return Resources.LoadAll("Parts/" + group, typeof(GSRiderPart))
			.Cast<GSRiderPart>().OrderBy(p => p.price).ToList();
	}

	public static GSRiderPart Load(Group group, string name)
	{
		return (GSRiderPart)Resources.Load("Parts/" + group + "/" + name, typeof(GSRiderPart));
	}
}
