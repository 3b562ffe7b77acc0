/*
 * Holds a list of string ids and returns their translations by index. Awake turns each item's
 * typed name into its enum value.
 */
using System;
using UnityEngine;

public class LocalizatorMultilanguageContainer : MonoBehaviour
{
    public LocalizatorMultilanguageContainerItem[] Items = new LocalizatorMultilanguageContainerItem[0];

    private void Awake()
    {
        int count = Items.Length;
        for (int i = 0; i < count; i++)
        {
            // An empty name leaves the enum value set in the inspector unchanged.
            if (Items[i].LocalizatorStringsName != string.Empty)
            {
                Items[i].LocalizationStringsId = (LocalizatorStrings)Enum.Parse(typeof(LocalizatorStrings), Items[i].LocalizatorStringsName);
            }
        }
    }

    public string Get(int index)
    {
        // An index at or past Items.Length logs a warning and returns an empty string.
        if (index < Items.Length)
        {
            return Localizator.Get(Items[index].LocalizationStringsId);
        }
        Debug.LogWarning("Index out of bounds in LocalizatorMultilanguageContainer");
        return string.Empty;
    }
}
