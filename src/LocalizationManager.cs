/*
 * Serves translated strings from a CSV text resource named "Localization". The first GetString
 * call loads the table and picks a column from the system language: column 1 for English and
 * unlisted languages, up to column 9 for Russian. The language code is also saved to PlayerPrefs.
 * The overloads fill in placeholders, or return "String not found!" for unknown keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;

    Dictionary<string, string> localization;
    int currentLanguage;

    /// <summary>
    /// Only registers the static instance; the table is filled the first time a string is
    /// requested.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    public string GetString(string key)
    {
        if (localization != null)
        {
            if (localization.ContainsKey(key))
                return localization[key].Replace("<<", "<color=#ffffffff>").Replace(">>", "</color>");
            else
                return "String not found!";
        }
        else
        {
            LoadLocalization();
            // The recursion stops after one step because LoadLocalization leaves localization
            // non-null.
            return GetString(key);
        }
    }

    public string GetString(string key, string XXX)
    {
        if (localization != null)
        {
            if (localization.ContainsKey(key))
                return localization[key].Replace("XXX", XXX);
            else
                return "String not found!";
        }
        else
        {
            LoadLocalization();
            return GetString(key, XXX);
        }
    }
    public string GetString(string key, string XXX, string YYY)
    {
        if (localization != null)
        {
            if (localization.ContainsKey(key))
                return localization[key].Replace("XXX", XXX).Replace("YYY", YYY);
            else
                return "String not found!";
        }
        else
        {
            LoadLocalization();
            return GetString(key, XXX, YYY);
        }
    }

    public void LoadLocalization()
    {
        string[] rows = Resources.Load<TextAsset>("Localization").text.Split(new char[] { '\n' });

        localization = new Dictionary<string, string>();
        
        switch (Application.systemLanguage)
        {
            case SystemLanguage.German:
                currentLanguage = 1;
                break;
            case SystemLanguage.Italian:
                currentLanguage = 2;
                break;
            case SystemLanguage.Spanish:
                currentLanguage = 3;
                break;
            case SystemLanguage.Portuguese:
                currentLanguage = 4;
                break;
            case SystemLanguage.Japanese:
                currentLanguage = 5;
                break;
            case SystemLanguage.ChineseSimplified:
                currentLanguage = 6;
                break;
            case SystemLanguage.French:
                currentLanguage = 7;
                break;
            case SystemLanguage.Russian:
                currentLanguage = 8;
                break;
            default:
                currentLanguage = 0;
                break;
        }

        PlayerPrefs.SetInt("currentLanguage",currentLanguage);

        for (int i = 0; i < rows.Length; i++)
        {
            string[] splited = SplitCsvLine(rows[i]);
            // An empty row, such as the one after a final newline, has no fields.
            if (splited.Length == 0)
                continue;
            // Column 0 is the key and column currentLanguage + 1 is the translation, so French (7)
            // reads column 8. Keys must be unique, since Dictionary.Add throws on a duplicate, and
            // each row needs that column.
            localization.Add(splited[0], splited[currentLanguage + 1]);
        }

    }

    public static string[] SplitCsvLine(string line)
    {
        // Each match is one field: an empty field before a comma, a double-quoted field that may
        // contain "", or an unquoted run. With ExplicitCapture, group 1 is x, which drops the
        // outer quotes but leaves "" doubled.
        return (from System.Text.RegularExpressions.Match m in Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }
    public int GetCurrentLanguage()
    {
        return currentLanguage;
    }
}
