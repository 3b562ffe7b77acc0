using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Post-race advice pop-up. Check counts the finished race, then picks the first advice whose
/// condition holds and removes it so it is not offered twice.
/// </summary>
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


    private int Advice7Launch
    {
        get { return PlayerPrefs.GetInt("Advice7Launch", 999); }
        // 999 marks the value as unset; only the first assignment is stored.
        set { if (Advice7Launch == 999) PlayerPrefs.SetInt("Advice7Launch", value); }
    }

    private int advice2raceCount;
    private int advice5raceCount;

    private Dictionary<string, Advice> _advices;
    private Dictionary<string, Advice> getAdvices()
    { 
        if (_advices == null) 
            _advices = new Dictionary<string, Advice>();
        return _advices;
    }

    public bool Check()
    {
        // Each call counts one finished race, so Check must be called exactly once per race.
        CountTonsOfConditions();

        if (!needToShow)
        {
            _title.text = string.Empty;
            _description.text = string.Empty;
            _action = null;

            // Breaks right after Remove, because changing the dictionary and then continuing the
            // enumeration would throw.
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

    private delegate bool Advice();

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

    private void CountTonsOfConditions()
    {
        GSApp.TotalCompleteRaces++;
        // The advice2 counter only starts counting once 12 races in total have been completed.
        if (GSApp.TotalCompleteRaces >= 12)
            advice2raceCount++;

        advice5raceCount++;

    }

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

    private void Cancel()
    {
        UI.instance.CheckNextLevel(currentLevel);
    }
}
