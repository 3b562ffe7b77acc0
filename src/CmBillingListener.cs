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
		string[] parts = result.Split('|');
		string billingIndex = parts[0].Trim();
		string code = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		GSInappItem item = FindItem(billingIndex);
		if (code != "1")
		{
			Debug.Log("Billing " + billingIndex + " failed, code " + code);
		}
		else if (item == null)
		{
			Debug.LogError("Billing " + billingIndex + ": no such item");
			return;
		}
		else
		{
			Debug.Log("Billing " + billingIndex + " paid");
			item.IsBought = true;
			if (billingIndex == "001")
			{
				GSApp.didUserBuyNorway = true;
			}
			GSApp.Moneys += item.amount;
		}

		// The unlock screen hears the answers for what it sells.
		if (SoldByUnlockScreen(item))
		{
			if (code == "1")
				UI.instance.unlockPanel.InAppComplete();
			else
				UI.instance.unlockPanel.InAppError(code);
		}
	}

	/// <summary>
	/// A package's unlock, the unlock of all packages or its special offer.
	/// </summary>
	private static bool SoldByUnlockScreen(GSInappItem item)
	{
		ProductInfo info = ProductInfo.Instance;
		if (item == null)
			return false;
		if (item == info.unlockAllPacks || item == info.unlockAllPacksSpecialOffer)
			return true;
		foreach (PackageInfo p in info.packages)
		{
			if (p.unlock == item)
				return true;
		}
		return false;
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
