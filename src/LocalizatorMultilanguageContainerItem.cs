/*
 * Serializable string id that Awake in LocalizatorMultilanguageContainer parses from its name.
 */
using System;

[Serializable]
public class LocalizatorMultilanguageContainerItem
{
    public LocalizatorStrings LocalizationStringsId;

    public string LocalizatorStringsName;
}
