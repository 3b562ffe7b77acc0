/*
 * Options panel. ClearAllData asks for confirmation and, on yes, clears product data, resets the
 * control-choice and tutorial flags, and reports success.
 */
using UnityEngine;

public class UIOptions : MonoBehaviour
{
	public UICheckbox music;

	public UICheckbox effects;

	public UICheckbox accel;

	public UICheckbox largeButtons;

	public UICheckbox transparentShadow;

	public UIButton facebookLogout;

	protected void Activate()
	{
	}

	public void ClearAllData()
	{
		UI.instance.Quest(Localizator.Get(LocalizatorStrings.ClearData), Localizator.Get(LocalizatorStrings.ClearProgressRequest), delegate(bool res)
		{
			// The callback receives the player's answer; declining changes nothing.
			if (res)
			{
				ProductInfo.Instance.Clear();
				GSApp.HasDefaultControlChoised = false;
				GSApp.HasEverTutorialShow = false;
				UI.instance.Message(Localizator.Get(LocalizatorStrings.ClearData), Localizator.Get(LocalizatorStrings.ClearDataSuccess), null);
			}
		}, false);
	}

	public void RestorePurchases()
	{
	}

	private void FacebookLogout()
	{
		// Logout here only turns off automatic reconnect.
		GSApp.FacebookAutoConnect = false;
	}

	private void Support()
	{
		Application.OpenURL(ProductInfo.Instance.supportUrl);
	}
}
