/*
 * Regenerates the LocalizatorLanguages and LocalizatorStrings enum source files from the same
 * Translation resource that Localizator reads. Build reads every line of the resource. It passes
 * the header row to GenerateLanguageEnum and the first cell of each later row to
 * GenerateStringEnum. Both go through GenerateEnum, which overwrites a file under
 * Application.dataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizatorEditor : MonoBehaviour
{
    private const string _languageEnumFilePath = "/Localization/Source/Enums/LocalizatorLanguages.cs";

    private const string _stringsEnumFilePath = "/Localization/Source/Enums/LocalizatorStrings.cs";

    public void Build()
    {
        TextAsset textAsset = Resources.Load(Localizator._localizationFileName) as TextAsset;
        if (textAsset != null)
        {
            TextReader reader = new StreamReader(new MemoryStream(textAsset.bytes));
            List<string> lines = new List<string>();
            using (reader)
            {
                while (true)
                {
                    var line = reader.ReadLine();
                    if (line != null)
                    {
                        lines.Add(line);
                    }
                    else
                    {
                        reader.Close();
                        break;
                    }
                }
            }

            // The header row names the languages, and GenerateLanguageEnum drops its first cell,
            // which heads the key column.
            GenerateLanguageEnum(lines[0].Split(Localizator._delimiter));

            List<string> stringsList = new List<string>();

            int count = lines.Count;
            // Row 0 is skipped here, and the first cell of each later row becomes one
            // LocalizatorStrings member.
            for (int i = 1; i < count; i++)
            {
                stringsList.Add(lines[i].Split(Localizator._delimiter)[0]);
            }

            GenerateStringEnum(stringsList.ToArray());
        }
        else
        {
            Debug.LogError("Load translation file error!");
        }
    }

    private void GenerateLanguageEnum(string[] languages)
    {
        string[] truncatedLanguages = new string[languages.Length - 1];
        Array.Copy(languages, 1, truncatedLanguages, 0, languages.Length - 1);
        GenerateEnum(_languageEnumFilePath, "LocalizatorLanguages", truncatedLanguages);
    }

    private void GenerateStringEnum(string[] values)
    {
        GenerateEnum(_stringsEnumFilePath, "LocalizatorStrings", values);
    }

    private void GenerateEnum(string fileName, string enumName, string[] values)
    {
        // Values are written with no explicit numbers, so members count up from 0 in file order.
        // For example, values CH and EN produce the four lines "public enum LocalizatorLanguages
        // {", "CH,", "EN," and "}"; C# accepts the trailing comma.
        TextWriter writer = new StreamWriter(Application.dataPath + fileName);
        using (writer)
        {
            writer.WriteLine("public enum " + enumName + " {");
            foreach (string value in values)
            {
                writer.WriteLine(value.Trim() + ",");
            }
            writer.WriteLine("}");
            writer.Flush();
            writer.Close();
        }
    }
}
