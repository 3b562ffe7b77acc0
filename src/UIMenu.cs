/*
 * Main menu. Activate shows the money total and starts a coroutine that hides the social buttons
 * and the reward object every half second. The money label also updates on MoneysChanged while the
 * menu is enabled. The other handlers route to customization, upgrade or package panels through
 * the UI singleton, and Play and ShowExitDialog go through the billing singleton.
 */
using UnityEngine;
using System.Collections;

public class UIMenu : MonoBehaviour
{
    public UIButton scores;

    public UIButton facebook;

	public UIButton facebookLike;

	public UIButton facebookInvite;

    public UILabel moneys;

	public GameObject NotificationCounting;

	public UIButton NotificationButton;

	public UILabel NotificationsCount;

	public UIButton exitButton;

	public UIButton gameCenter;

	public GameObject facebookMoney;

	protected void Activate()
	{
		this.UpdateMoney();
		StartCoroutine(this.checkButtons());
	}

	private void CheckNotifications()
	{
	}

	private void OnEnable()
	{
		Messenger.AddListener("MoneysChanged", this.UpdateMoney);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("MoneysChanged", this.UpdateMoney);
	}

	private void GetMoreCoins()
	{
		UI.instance.GetMoreCoins();
	}

	private void Upgrade()
	{
		UI.instance.ShowCustomization(false);
	}

	private void UpgradeBike()
	{
		UI.instance.ShowBikeCustomization(false);
	}

	private IEnumerator checkButtons()
	{
		while (true)
		{
			this.facebook.gameObject.SetActive(false);
			this.facebookLike.gameObject.SetActive(false);
			this.facebookInvite.gameObject.SetActive(false);
			this.facebookMoney.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void GameCenterOpen()
	{
	}

	private void GMGOpen()
	{
		Application.OpenURL("http://g.10086.cn/a/?utm=pl3");
	}

	private void ShowUpgrade()
	{
		UI.instance.ShowUpgrade();
	}

    private void Play()
    {
        //如果没有计费激活标志位001
        if (!CmBillingAndroid.Instance.GetActivateFlag("001"))
        {
            // The billing request goes out only when the flag is unset, and ShowPackages runs
            // straight after in both cases.
            CmBillingAndroid.Instance.DoBilling(true, false, "001", "CMBillingLevels", "OnBillingResult");
        }
        UI.instance.ShowPackages();
    }

	private void ShowExitDialog()
    {
		CmBillingAndroid.Instance.ExitWithUI();
    }

	public void UpdateMoney()
	{
		this.moneys.text = GSApp.Moneys.ToString();
	}
}
