/*
 * Chooses at most one advice to show after a race. Check first bumps the race counters; if nothing
 * is pending, it asks each advice rule in dictionary order and takes the first that returns true.
 * A rule that fires loads its title, description and action through offer and is removed from the
 * dictionary, so it can't fire again while this component lives. Several rules also store a shown
 * flag in PlayerPrefs, so they never fire again on later launches. Activate clears needToShow once
 * the advice is displayed; DoAction runs the stored action and Cancel moves on to the next level.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIAdvice : MonoBehaviour
{
    [SerializeField]
    private UILabel _title;
    [SerializeField]
    private UILabel _description;
    [SerializeField]
    private UILabel _actionLabel;
    [SerializeField]
    private GameObject _buttonsContainer;

    [SerializeField]
    private string _packageId;
    [SerializeField]
    private string _norwayId;

    public bool needToShow;
    public LevelInfo currentLevel;

    private Action _action;

    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0 and read with a default of 0, so an unset key means "not
    /// shown yet".
    /// </summary>
    private bool Advice1WasShown
    {
        get { return PlayerPrefs.GetInt("Advice1WasShown", 0) == 1; }
        set { PlayerPrefs.SetInt("Advice1WasShown", value ? 1 : 0);}
    }

    private bool Advice7WasShown
    {
        get { return PlayerPrefs.GetInt("Advice7WasShown", 0) == 1; }
        set { PlayerPrefs.SetInt("Advice7WasShown", value ? 1 : 0); }
    }

    private bool Advice8WasShown
    {
        get { return PlayerPrefs.GetInt("Advice8WasShown", 0) == 1; }
        set { PlayerPrefs.SetInt("Advice8WasShown", value ? 1 : 0); }
    }

    private bool Advice10WasShown
    {
        get { return PlayerPrefs.GetInt("Advice10WasShown", 0) == 1; }
        set { PlayerPrefs.SetInt("Advice10WasShown", value ? 1 : 0); }
    }


    /// <summary>
    /// 999 marks "not recorded". The setter only writes while the stored value is still 999, so it
    /// keeps the launch count of the first check. For example, a first check on launch 4 stores 4,
    /// and later writes are ignored.
    /// </summary>
    private int Advice7Launch
    {
        get { return PlayerPrefs.GetInt("Advice7Launch", 999); }
        set { if (Advice7Launch == 999) PlayerPrefs.SetInt("Advice7Launch", value); }
    }

    /// <summary>
    /// In-memory counters that restart at zero for each instance, unlike the PlayerPrefs-backed
    /// flags.
    /// </summary>
    private int advice2raceCount;
    private int advice5raceCount;

    private Dictionary<string, Advice> _advices;
    /// <summary>
    /// Builds the rule table once, lazily. Each rule returns true only after offer has filled the
    /// labels and action. Rules with a PlayerPrefs flag set it before offering, and advice2 and
    /// advice5 rely only on removal from the table.
    /// </summary>
    private Dictionary<string, Advice> getAdvices()
    { 
        if (_advices == null) 
        {
            _advices = new Dictionary<string, Advice>();
            _advices.Add("advice1", delegate()
            {
                if (Advice1WasShown || GSApp.TotalCompleteRaces < 3) return false;
                Advice1WasShown = true;
                return offer(LocalizatorStrings.advice1Title, LocalizatorStrings.advice1, delegate() { UI.instance.ShowCustomization(); });
            });
            _advices.Add("advice2", delegate()
            {
                return advice2raceCount >= 3 && !GSApp.HasEverRated
                    && offer(LocalizatorStrings.advice2Title, LocalizatorStrings.advice2, UI.instance.RateNow);
            });
            _advices.Add("advice5", delegate()
            {
                return advice5raceCount >= 5 && !GSApp.IsCoolestBikeBought()
                    && offer(LocalizatorStrings.advice5Title, LocalizatorStrings.advice5, delegate() { UI.instance.ShowBikeCustomization(); });
            });
            _advices.Add("advice7", delegate()
            {
                // Offered from the second launch after the first check.
                Advice7Launch = GSApp.LaunchCount;
                if (Advice7WasShown || GSApp.LaunchCount < Advice7Launch + 2) return false;
                Advice7WasShown = true;
                return offer(LocalizatorStrings.advice7Title, LocalizatorStrings.advice7, UI.instance.GetMoreCoins);
            });
            _advices.Add("advice8", delegate()
            {
                // Reads the package from ProductInfo by _packageId.
                PackageInfo package = ProductInfo.Instance.GetPackage(_packageId);
                if (Advice8WasShown || package.IsBought) return false;
                Advice8WasShown = true;
                return offer(LocalizatorStrings.advice8Title, LocalizatorStrings.advice8, delegate() { UI.instance.UnlockPackage(package); });
            });
            _advices.Add("advice10", delegate()
            {
                // Fires only for the package whose ID equals _norwayId, when
                // GSApp.didUserBuyNorway is false; its action starts the same billing request as
                // an unbought level.
                if (Advice10WasShown || GSApp.didUserBuyNorway || currentLevel.package.packageID != _norwayId) return false;
                Advice10WasShown = true;
                return offer(LocalizatorStrings.advice10Title, LocalizatorStrings.advice10, delegate()
                {
                    CmBillingAndroid.Instance.DoBilling(true, false, "001", "CMBillingLevels", "OnBillingResult");
                });
            });
        }
        return _advices;
    }

    private bool offer(LocalizatorStrings title, LocalizatorStrings description, Action action)
    {
        _title.text = Localizator.Get(title);
        _description.text = Localizator.Get(description);
        _action = action;
        return true;
    }

    /// <summary>
    /// Counts the race on every call, even when an advice is already pending. Breaking right after
    /// Remove ends the enumeration before the modified dictionary is advanced again. Returns true
    /// while an advice is waiting to be shown.
    /// </summary>
    public bool Check()
    {
        CountTonsOfConditions();

        if (!needToShow)
        {
            _title.text = string.Empty;
            _description.text = string.Empty;
            _action = null;

            foreach (var pair in getAdvices())
                if (pair.Value())
                {
                    getAdvices().Remove(pair.Key);
                    needToShow = true;
                    break;
                }
        }
        return needToShow;
    }

    /// <summary>
    /// A rule returns true when it has loaded an advice into the labels and action.
    /// </summary>
    private delegate bool Advice();

    /// <summary>
    /// Hides the title, action label and buttons and shows the in-progress text in the description.
    /// </summary>
    private void HideAll()
    {
        _title.gameObject.SetActive(false);
        _actionLabel.gameObject.SetActive(false);
        _buttonsContainer.gameObject.SetActive(false);
        _description.text = Localizator.Get(LocalizatorStrings.InProgress);
    }

    private void ShowAll()
    {
        _title.gameObject.SetActive(true);
        _actionLabel.gameObject.SetActive(true);
        _buttonsContainer.gameObject.SetActive(true);
    }

    /// <summary>
    /// TotalCompleteRaces persists and the other two counters don't. For example, with the total
    /// starting at 0, advice2raceCount grows on races 12, 13 and 14, so advice2 can fire no earlier
    /// than the 14th race. advice5 needs five checks in this instance.
    /// </summary>
    private void CountTonsOfConditions()
    {
        GSApp.TotalCompleteRaces++;
        if (GSApp.TotalCompleteRaces >= 12)
            advice2raceCount++;

        advice5raceCount++;

    }

    /// <summary>
    /// Shows the advice layout again and clears needToShow, so the next Check picks a new advice.
    /// </summary>
    private void Activate()
    {
        ShowAll();
        needToShow = false;
    }
    private void DoAction()
    {
        if (_action != null)
            _action();
    }

    /// <summary>
    /// Leaving the advice goes straight on to the next level, or to the packages after a package's
    /// last level.
    /// </summary>
    private void Cancel()
    {
        UI.instance.CheckNextLevel(currentLevel);
    }
}
