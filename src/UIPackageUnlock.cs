/*
 * Unlock offer panel with two modes chosen by unlockOneActive: an offer for one package and an
 * offer for all packages. Activate hides everything, then shows an in-progress state while the
 * static IsInAppInProgress flag is set, or builds the offer text for the current mode. InAppError,
 * InAppInProgress and InAppComplete switch to a state label and update that flag. Because the flag
 * is static, a pending purchase carries over to later instances. Back returns from the
 * all-packages mode to the one-package mode before leaving the panel.
 */
using UnityEngine;

public class UIPackageUnlock : MonoBehaviour
{
    public static bool IsInAppInProgress;

    public GameObject unlockAll;

    public GameObject unlockOne;

	public GameObject inProgress;

	public GameObject back;

    public UILabel labelDesc;

    public UILabel labelGoods;

	public UILabel labelState;

	public UIButton specialOfferButton;

    public PackageInfo package
    {
        get;
        set;
    }

    /// <summary>
    /// Starts on the one-package offer; ShowSpecialOffer and ShowUnlockOne flip this and rebuild
    /// through Activate.
    /// </summary>
    private bool unlockOneActive = true;

	private void Activate()
	{
		this.DisableAll();
		if (IsInAppInProgress)
		{
			this.ChangeStateText(Localizator.Get(LocalizatorStrings.InProgress));
		}
		else
		{
			this.DefaultView();
		}
	}

    private void DefaultView()
    {
        // unlockAll stays hidden in both modes; only unlockOne follows the mode.
        this.unlockAll.SetActive(false);
        this.unlockOne.SetActive(this.unlockOneActive);

        this.labelDesc.gameObject.SetActive(true);
        this.labelGoods.gameObject.SetActive(true);

		this.specialOfferButton.gameObject.SetActive(false);

        // Lines are appended to this text: three "- " lines when ads are shown, otherwise two.
        this.labelGoods.text = string.Empty;
        if (this.unlockOneActive)
        {
            GSInappItem unlock = this.package.unlock;
            this.labelDesc.text = string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageDescription), unlock.price.ToString("0.00"));
            // The paid level count is total minus free, so 20 levels with 5 free gives 15.
            labelGoods.text += "- " + string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageLevelDescription), (this.package.levels.Length - this.package.freeLevelsCount), this.package.title);
            if (ProductInfo.Instance.IsShowAd)
            {
                labelGoods.text += "\n- " + Localizator.Get(LocalizatorStrings.RemoveAds);
            }
			labelGoods.text += "\n- " + string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageCoinsDescription), unlock.amount.ToString("#,##0"));
        }
        else
        {
            GSInappItem unlockAllPacks = ProductInfo.Instance.unlockAllPacks;
            this.labelDesc.text = string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageDescription), unlockAllPacks.price.ToString("0.00"));
			labelGoods.text += "- " + string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageAllLevelDescription), ProductInfo.Instance.LevelCounts);
            if (ProductInfo.Instance.IsShowAd)
            {
                labelGoods.text += "\n- " + Localizator.Get(LocalizatorStrings.RemoveAds);
            }
			labelGoods.text += "\n- " + string.Format(Localizator.Get(LocalizatorStrings.UnlockPackageCoinsDescription), unlockAllPacks.amount.ToString("#,##0"));
        }
    }

	private void DisableAll()
	{
		this.unlockAll.SetActive(false);
		this.unlockOne.SetActive(false);
		this.inProgress.SetActive(false);

		this.labelDesc.gameObject.SetActive(false);
		this.labelGoods.gameObject.SetActive(false);
	}

	private void ChangeStateText(string text)
	{
		// Null or empty text hides the state group rather than showing a blank label.
		if (string.IsNullOrEmpty(text))
		{
			this.inProgress.SetActive(false);
		}
		else
		{
			this.inProgress.SetActive(true);
			this.labelState.text = text;
		}
	}

    private void BuyAll()
    {
        // BackAfterBuying is the completion callback; BuyOne passes none and leaves at once.
        ProductInfo.Instance.unlockAllPacks.Purchase(this.BackAfterBuying);
    }

    private void BuyOne()
    {
        this.package.unlock.Purchase(null);
        Back();
    }

    private void BackAfterBuying()
    {
        // In the main scene with back set, that panel is shown; from any other scene, or with no
        // back, the main menu loads.
        if (Application.loadedLevelName == ProductInfo.Instance.mainScene && this.back != null)
        {
            UI.instance.ShowPanel(this.back);
        }
        else
        {
            UI.instance.LoadMainMenu();
        }
    }

    public void Back()
    {
        if (this.unlockOneActive)
        {
			if (Application.loadedLevelName == ProductInfo.Instance.mainScene)
			{
				UI.instance.ShowPanel(this.back);
			}
			else
			{
				UI.instance.LoadMainMenu();
			}
        }
        else
        {
            this.ShowUnlockOne();
        }
    }

    private void ShowUnlockOne()
    {
        this.unlockOneActive = true;
        this.Activate();
    }

	private void ShowSpecialOffer()
	{
		this.unlockOneActive = false;
		this.Activate();
	}

	public void InAppError(string error)
	{
		this.DisableAll();
		this.ChangeStateText(Localizator.Get(LocalizatorStrings.Error));
		IsInAppInProgress = false;
	}

	public void InAppInProgress()
	{
		this.DisableAll();
		this.ChangeStateText(Localizator.Get(LocalizatorStrings.InProgress));
		IsInAppInProgress = true;
	}

	public void InAppComplete()
	{
		this.DisableAll();
		this.ChangeStateText(Localizator.Get(LocalizatorStrings.Done) + "!");
		IsInAppInProgress = false;
	}
}
