/*
 * Keeps one translation table per LocalizatorLanguages value, filled from the Translation text
 * resource, and returns strings in the current language. The static constructor first gives each
 * language an empty entry for every LocalizatorStrings name. It then loads the pipe-separated
 * file, whose first row is a header and whose later rows hold a key followed by one column per
 * language. ChangeLanguage refetches the text of every registered label and rescales it. Get falls
 * back to the CH column when the current language has an empty entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localizator
{
    public const char _delimiter = '|';

    public const string _localizationFileName = "Translation";

    private static Dictionary<LocalizatorLanguages, Dictionary<string, string>> translations;

    private static List<LocalizatorMultilanguageLabel> labels = new List<LocalizatorMultilanguageLabel>();

    private static Dictionary<LocalizatorLanguages, float> fontSize = new Dictionary<LocalizatorLanguages, float>();

    private static LocalizatorLanguages currentLanguage = LocalizatorLanguages.CH;

    private static LocalizatorLanguages prevLanguage = LocalizatorLanguages.CH;

    /// <summary>
    /// FillDictionary must run first, because LoadTranslations writes into the per-language
    /// dictionaries that it creates.
    /// </summary>
    static Localizator()
    {
        FillDictionary();
        LoadTranslationFile();
        ChangeLanguage(GetCurrentLanguage());
    }

    private static LocalizatorLanguages GetCurrentLanguage()
    {
        return LocalizatorLanguages.CH;
    }

    private static void LoadTranslations(Stream stream)
    {
        TextReader reader = new StreamReader(stream);
        using (reader)
        {
            // pass makes the loop skip the header row, which only names the languages.
            bool pass = true;
            while (true)
            {
                var line = reader.ReadLine();
                if (pass)
                {
                    pass = false;
                    continue;
                }
                if (line != null)
                {
                    string[] split = line.Split(_delimiter);
                    int length = split.Length;
                    // Column 0 holds the key, so column i goes to enum value i - 1.
                    // LocalizatorEditor builds LocalizatorLanguages from the same header in column
                    // order, which keeps the two aligned. Keys are trimmed and lowercased to match
                    // Get, and the indexer also adds rows whose key is not a LocalizatorStrings
                    // name.
                    for (int i = 1; i < length; i++)
                    {
                        translations[(LocalizatorLanguages)(i - 1)][split[0].Trim().ToLower()] = split[i].Trim();
                    }
                }
                else
                {
                    reader.Close();
                    break;
                }
            }
        }
    }

    public static void ChangeLanguage(LocalizatorLanguages changeTo)
    {
        prevLanguage = currentLanguage;
        currentLanguage = changeTo;
        OnLanguageChange(changeTo);
    }

    public static void RegisterLabel(LocalizatorMultilanguageLabel label)
    {
        // Destroyed labels are dropped, so labels of unloaded scenes are not kept.
        labels.RemoveAll(l => l == null);
        labels.Add(label);
    }

    public static string Get(LocalizatorStrings ls)
    {
        return Get(ls.ToString());
    }

    public static string Get(string ls)
    {
        ls = ls.ToLower().Trim();
        string result = translations[currentLanguage][ls];
        // An empty string is the value seeded by FillDictionary, so the file supplied no text for
        // this language.
        if (result == string.Empty)
        {
            Debug.LogError("No translation for " + ls + " in " + currentLanguage + " language");
            return translations[LocalizatorLanguages.CH][ls];
        }
        return translations[currentLanguage][ls];
    }

    public static string Get(LocalizatorStrings ls, LocalizatorMultilanguageLabel lml)
    {
        // Each label is rescaled once per language change: OnLanguageChange clears SizeAdjust
        // before it calls here, and setting the flag blocks a second adjustment.
        if (!lml.SizeAdjust)
        {
            lml.transform.localScale = AdjustFontSize(lml.transform.localScale, prevLanguage);
            lml.SizeAdjust = true;
        }
        return Get(ls);
    }

    private static void OnLanguageChange(LocalizatorLanguages changeTo)
    {
        foreach (var item in labels)
        {
            if (item != null)
            {
                item.SizeAdjust = false;
                item.Label.text = Get(item.LocalizationStringsId, item);
            }
        }
    }

    /// <summary>
    /// Removes the previous language's offset from x and y, then adds the current language's
    /// offset. A language with no entry counts as 0, and z is always set to 1. For example, x 1.2
    /// with old offset 0.2 and new offset 0.1 gives 1.1.
    /// </summary>
    private static Vector3 AdjustFontSize(Vector3 currentSize, LocalizatorLanguages oldLanguage)
    {
        float size = fontSize.ContainsKey(oldLanguage) ? fontSize[oldLanguage] : 0;
        Vector3 currentWithoutMod = new Vector3(currentSize.x - size, currentSize.y - size, 1);

        size = fontSize.ContainsKey(currentLanguage) ? fontSize[currentLanguage] : 0;
        return new Vector3(currentWithoutMod.x + size, currentWithoutMod.y + size, 1);
    }

    private static void FillDictionary()
    {
        translations = new Dictionary<LocalizatorLanguages, Dictionary<string, string>>();
        foreach (LocalizatorLanguages language in Enum.GetValues(typeof(LocalizatorLanguages)))
        {
            var sentences = new Dictionary<string, string>();
            foreach (LocalizatorStrings ls in Enum.GetValues(typeof(LocalizatorStrings)))
            {
                sentences.Add(ls.ToString().ToLower(), string.Empty);
            }

            translations.Add(language, sentences);
        }
    }

    private static void LoadTranslationFile()
    {
        TextAsset textAsset = Resources.Load(_localizationFileName) as TextAsset;
        if (textAsset != null)
        {
            LoadTranslations(new MemoryStream(textAsset.bytes));
            // Applies currentLanguage again so that labels already registered show the text just
            // loaded.
            ChangeLanguage(currentLanguage);
        }
        else
        {
            Debug.LogError("Translation file load error!");
        }
    }
}
