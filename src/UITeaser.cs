/*
 * A timed teaser panel: Activate starts a once-per-second countdown that shows nextPanel when
 * lifetime runs out, and GetFullVersion opens the store page.
 */
using UnityEngine;

public class UITeaser : MonoBehaviour
{
	public float lifetime = 3f;
	public UILabel countdown;
	public GameObject nextPanel;
	private float time;

	protected void Awake()
	{	
		useGUILayout = false;
	}
	
	protected void Activate()
	{
		print("teaser activated");
		countdown.text = lifetime > 0? string.Format (Localizator.Get(LocalizatorStrings.NsecLeft), lifetime) : Localizator.Get(LocalizatorStrings.LoadingLevel);
		time = 0;

		if(lifetime > 0)
		{
			// The first tick comes after 1 second. For example, lifetime 3 shows 3, 2, 1 and 0,
			// then switches panel on the third tick.
			InvokeRepeating("minusSec", 1, 1);
		}
	}

	private void minusSec()
	{
		time ++;
		countdown.text = string.Format(Localizator.Get(LocalizatorStrings.NsecLeft), lifetime - time);
		if(time >= lifetime) 
		{
			UI.instance.ShowPanel(nextPanel);
			CancelInvoke("minusSec");
			print("teaser shut down");
		}
	}

	protected void GetFullVersion()
	{
		Debug.LogWarning("Buy full version");
		Application.OpenURL(ProductInfo.Instance.GetFullVersionUrl());
	}
}
