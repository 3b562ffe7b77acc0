/*
 * A store link whose url is built from its IDs by ProductInfo.GetFullVersionUrl.
 */
using UnityEngine;
using System;

public class LinkInfo : ScriptableObject
{
	public String title;
	public String appstoreId;
	public String marketId;
	public String spriteName;
	public String url {get{return ProductInfo.GetFullVersionUrl(marketId, appstoreId);}}
}
