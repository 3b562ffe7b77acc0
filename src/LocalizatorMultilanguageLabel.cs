using System;
using UnityEngine;

/// <summary>
/// Needs a UILabel on the same object. Without one, the object is destroyed.
/// </summary>
public class LocalizatorMultilanguageLabel : MonoBehaviour
{
    public LocalizatorStrings LocalizationStringsId;

    public string LocalizatorStringsName;

    //Скрипт не будет работать сам, все тексты надо будет задавать в коде и скрипт будет только управлять смещением из-за разной длины надписей на разных языках.
    public bool HandledByCode;

    private bool sizeAdjust;

    private UILabel label;

    public bool SizeAdjust
    {
        get { return sizeAdjust; }
        set
        {
            sizeAdjust = value;
        }
    }

    public UILabel Label
    {
        get { return label; }
    }

    private void Awake()
    {
        label = gameObject.GetComponent<UILabel>();
        if (label)
        {
            // Registered before the text is set, so later language changes update this label.
            Localizator.RegisterLabel(this);
            if (!HandledByCode)
            {
                // An empty name keeps the serialized id. Any other name must parse as a
                // LocalizatorStrings member.
                if (LocalizatorStringsName != string.Empty)
                {
                    LocalizationStringsId = (LocalizatorStrings)Enum.Parse(typeof(LocalizatorStrings), LocalizatorStringsName);
                }
                label.text = Localizator.Get(LocalizationStringsId, this);
            }
            else
            {
                // The returned text is discarded. The call only applies the per-language scale.
                Localizator.Get(LocalizationStringsId, this);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
