using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the carrier billing answers ("&lt;billingIndex&gt;|&lt;code&gt;") on the objects CMBilling and
/// CMBillingLevels; code 1 means paid.
/// </summary>
public class CmBillingListener : MonoBehaviour
{
	public void OnBillingResult(string result)
	{
		string[] parts = (result ?? string.Empty).Split('|');
		string billingIndex = parts[0].Trim();
		string code = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		if (code != "1")
		{
			Debug.Log("Billing " + billingIndex + " failed, code " + code);
			return;
		}

		GSInappItem item = FindItem(billingIndex);
		if (item == null)
		{
			Debug.LogError("Billing " + billingIndex + ": no such item");
			return;
		}

		Debug.Log("Billing " + billingIndex + " paid");
		item.IsBought = true;
		if (billingIndex == "001")
		{
			GSApp.didUserBuyNorway = true;
		}
		GSApp.Moneys += item.amount;
	}

	/// <summary>
	/// The ProductInfo item billed under that index: coin packs, package unlocks, unlock-all and offers.
	/// </summary>
	private static GSInappItem FindItem(string billingIndex)
	{
		ProductInfo info = ProductInfo.Instance;
		List<GSInappItem> items = new List<GSInappItem>(info.inappItems);
		foreach (PackageInfo p in info.packages)
		{
			items.Add(p.unlock);
		}
		items.Add(info.unlockAllPacks);
		items.Add(info.unlockAllPacksSpecialOffer);
		items.Add(info.buyCoinsSpecialOffer);

		foreach (GSInappItem item in items)
		{
			if (item != null && item.cmID == billingIndex)
				return item;
		}
		return null;
	}
}
