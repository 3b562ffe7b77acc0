/*
 * A store item whose IsBought reports ownership from its price and the profile's purchase list;
 * setting it true records the purchase and updates the app counters. Purchase picks a billing
 * request by whether cmID appears among the product's inappItems.
 */
using System;
using UnityEngine;

public class GSInappItem : MonoBehaviour 
{
	public String title;
	public String countNumber;
	public String iosID;
	public String androidID;
	public String cmID;
	public float price;
	public int amount;
	public String spritename;
	public Boolean isBestseller;
	public bool nonConsumable;
	public bool hideInShop;

	public bool IsBought
	{
		get
		{
			// Free items (price 0) count as bought, and either platform ID in the profile's
			// purchases is enough.
			return price == 0 || GSApp.UserProfile.Purchases.Contains(iosID) || GSApp.UserProfile.Purchases.Contains(androidID);
		}
		
		set
		{
			if(value)
			{
				// Only the Android ID is recorded, and setting false changes nothing.
				GSApp.UserProfile.AddPurchase(androidID);
				GSApp.InappsCount ++;

				if(nonConsumable)
				{
					GSApp.LaunchesCountWhenUserBuyLevel = GSApp.TotalLaunchesSinceUpdate;
				}
				else
				{
					GSApp.IsUserBuyCoins = true;
				}
			}
		}
	}
	
	public void Purchase(Action callback = null)
	{
		bool isCoin = false;
		Debug.Log("Purchase " + cmID);
		foreach(GSInappItem item in ProductInfo.Instance.inappItems)
		{
			if(item.cmID == cmID)
			{
				isCoin = true;
			}
		}

		// IDs outside inappItems skip billing when the activate flag for cmID is already set.
		if(isCoin)
		{
			Debug.Log("!!!!!!!!!!!!!!Purchase coins" + cmID);
			CmBillingAndroid.Instance.DoBilling(true , true , cmID , "CMBilling" , "OnBillingResult");
		}
		else
		{
			Debug.Log("!!!!!!!!!!!!!!Purchase levels" + cmID);
			if(!CmBillingAndroid.Instance.GetActivateFlag(cmID))
			{
				CmBillingAndroid.Instance.DoBilling(true , false , cmID , "CMBillingLevels" , "OnBillingResult");
			}
		}
   	}
}
