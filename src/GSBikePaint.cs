using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A paint prefab for one bike type (Resources/Paints/&lt;BikeType&gt;/&lt;Bike&gt;_&lt;Name&gt;); price 0 counts as owned.
/// </summary>
public class GSBikePaint : MonoBehaviour
{
	public int Price;
	public Texture Icon;
	public Texture Texture;

	/// <summary>
	/// Bought paints are recorded in PlayerPrefs under "&lt;paint name&gt;Bought".
	/// </summary>
	public bool IsBought
	{
		get
		{
			return Price <= 0 || PlayerPrefs.GetInt(gameObject.name + "Bought", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(gameObject.name + "Bought", value ? 1 : 0);
		}
	}

	public GSUnlockComponent UnlockComponent
	{
		get
		{
			return GetComponent<GSUnlockComponent>();
		}
	}

	/// <summary>
	/// The paints of a bike type, cheapest first.
	/// </summary>
	public static List<GSBikePaint> LoadPaints(string bikeType)
	{
		return Resources.LoadAll("Paints/" + bikeType, typeof(GSBikePaint))
			.Cast<GSBikePaint>().OrderBy(p => p.Price).ToList();
	}

	public static GSBikePaint GetDefautlPaintForBike(GSBike bike)
	{
		return (GSBikePaint)Resources.Load("Paints/" + bike.BikeType + "/" + GetDefautlPaintNameForBike(bike), typeof(GSBikePaint));
	}

	public static string GetDefautlPaintNameForBike(GSBike bike)
	{
		return bike.gameObject.name + "_Default";
	}
}
