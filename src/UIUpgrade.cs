/*
 * An upgrade screen that shows the coin balance; a Callback set by UIPause replaces the normal
 * Back target.
 */
using System;
using UnityEngine;

public class UIUpgrade : MonoBehaviour 
{
	[SerializeField]
	private UILabel _moneysLabel;
	
	public Action Callback;
	public GameObject back;
	
	private void Activate()
	{
		_moneysLabel.text = GSApp.Moneys.ToString();
	}
	
	private void Back()
	{
		// Runs the pending callback once and then clears it; with no callback, it returns to back.
		if(Callback != null)
		{
			Callback();
			Callback = null;
		}
		else
		{
			UI.instance.ShowPanel(back);
		}
	}
	
	private void Rider()
	{
		UI.instance.ShowCustomization(Callback == null);
	}
	
	private void Bike()
	{
		UI.instance.ShowBikeCustomization(Callback == null);
	}
	
	private void GetMoreCoins()
	{
		UI.instance.GetMoreCoins();
	}
}
