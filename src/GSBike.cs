using UnityEngine;

/// <summary>
/// Bike prefab data: shop price, title key, stats and ownership (price 0 counts as owned).
/// </summary>
public class GSBike : MonoBehaviour
{
	public int price;
	public string title;
	public float power;
	public float jumpPower;
	/// <summary>
	/// Folder of this bike's paints under Resources/Paints.
	/// </summary>
	public string BikeType;

	/// <summary>
	/// Bought bikes are recorded in PlayerPrefs under "&lt;bike name&gt;Purchased".
	/// </summary>
	public bool Purchased
	{
		get
		{
			return price <= 0 || PlayerPrefs.GetInt(gameObject.name + "Purchased", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(gameObject.name + "Purchased", value ? 1 : 0);
		}
	}

	public GSBikePainter Painter
	{
		get
		{
			return GetComponent<GSBikePainter>();
		}
	}
}
