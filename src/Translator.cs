using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BRANODEX.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's texts in the player's language, from the translations file (Resources/Localization/Translations):
/// tab-separated rows, a key and its text in each language. The first rows name the languages: their ISO codes
/// (the "key" row), their names (the "LanguageName" row, as Unity's SystemLanguage names them) and whether they
/// are written from right to left (the "RightToLeft" row). The language is the player's choice, else the
/// device's, else English.
/// </summary>
public static class Translator
{
    public enum TextFormatting
    {
        None,
        ToUpper,
        ToLower
    }

    private const string TranslationsPath = "Localization/Translations";
    private const string UsedLanguagePrefsName = "UsedLanguage";
    private const string DefaultLanguage = "English";
    private const string DefaultTextToReplace = "%x";

    public static event Action<string> LanguageChanged;

    private static Dictionary<string, string> isoCodeToLanguageName;
    private static Dictionary<string, Dictionary<string, string>> translations;
    private static List<string> rightToLeftLanguages;

    public static Dictionary<string, string> IsoCodeToLanguageName
    {
        get
        {
            Load();
            return isoCodeToLanguageName;
        }
    }

    public static string usedLanguage
    {
        get
        {
            Load();
            string language = PlayerPrefs.GetString(UsedLanguagePrefsName, string.Empty);
            if (!translations.ContainsKey(language))
            {
                language = Application.systemLanguage.ToString();
            }
            return translations.ContainsKey(language) ? language : DefaultLanguage;
        }
    }

    public static SystemLanguage? usedLanguageSL
    {
        get
        {
            SystemLanguage language;
            if (Enum.TryParse(usedLanguage, out language))
            {
                return language;
            }
            return null;
        }
    }

    public static bool rightToLeft
    {
        get { return IsRightToLeft(usedLanguage); }
    }

    public static void UseLanguage(string languageName)
    {
        Load();
        if (!translations.ContainsKey(languageName))
        {
            Debug.LogWarning("Translator: no translations for " + languageName);
            return;
        }
        PlayerPrefs.SetString(UsedLanguagePrefsName, languageName);
        if (PMLogger.DEBUG) PMLogger.Log("Translator: language " + languageName);
        if (LanguageChanged != null)
        {
            LanguageChanged(languageName);
        }
    }

    public static string GetString(string key)
    {
        return GetString(key, TextFormatting.None);
    }

    public static string GetString(string key, TextFormatting textFormatting)
    {
        return GetString(key, textFormatting, false);
    }

    /// <summary>
    /// The text of the key (the key itself when it has none); with validate, made ready to be shown as it is
    /// (a right-to-left language's characters put in display order).
    /// </summary>
    public static string GetString(string key, TextFormatting textFormatting, bool validate)
    {
        return GetString(key, null, new string[0], textFormatting, validate);
    }

    /// <summary>
    /// As GetString, with each textToReplace[i] (by default "%x", the first one left) replaced by textToInsert[i].
    /// </summary>
    public static string GetString(string key, string[] textToReplace, string[] textToInsert, TextFormatting textFormatting, bool validate)
    {
        string text = Lookup(key);
        if (text == null)
        {
            if (PMLogger.DEBUG) PMLogger.LogWarning("Translator: no text for " + key + " in " + usedLanguage);
            text = key ?? string.Empty;
        }

        for (int i = 0; i < textToInsert.Length; i++)
        {
            if (textToReplace != null && i < textToReplace.Length)
            {
                text = text.Replace(textToReplace[i], textToInsert[i]);
            }
            else
            {
                int index = text.IndexOf(DefaultTextToReplace, StringComparison.Ordinal);
                if (index != -1)
                {
                    text = text.Substring(0, index) + textToInsert[i] + text.Substring(index + DefaultTextToReplace.Length);
                }
            }
        }

        switch (textFormatting)
        {
            case TextFormatting.ToUpper:
                text = text.ToUpper();
                break;
            case TextFormatting.ToLower:
                text = text.ToLower();
                break;
        }

        return validate ? Validate(text) : text;
    }

    /// <summary>
    /// The text of the key, or an empty string when it has none.
    /// </summary>
    public static string GetValidatedString(string key, bool validate = true)
    {
        string text = Lookup(key);
        if (text == null)
        {
            return string.Empty;
        }
        return validate ? Validate(text) : text;
    }

    /// <summary>
    /// Makes a text component show its text right in the used language: a right-to-left language's characters
    /// in display order, the size scaled, the language's font if one is given.
    /// </summary>
    public static void ValidateText(Text text, float sizeScale, Font font = null)
    {
        text.text = Validate(text.text);
        text.fontSize = Mathf.Max(1, Mathf.RoundToInt(text.fontSize * sizeScale));
        if (font != null)
        {
            text.font = font;
        }
    }

    public static void ValidateText(TextMesh textMesh, float sizeScale, Font font = null)
    {
        textMesh.text = Validate(textMesh.text);
        textMesh.characterSize *= sizeScale;
        if (font != null)
        {
            textMesh.font = font;
        }
    }

    // each line's characters reversed for a right-to-left language, which a left-to-right renderer then shows right;
    // a run of digits keeps its order
    private static string Validate(string text)
    {
        if (!rightToLeft)
        {
            return text;
        }
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            char[] characters = lines[i].ToCharArray();
            Array.Reverse(characters);
            lines[i] = Regex.Replace(new string(characters), "[0-9]+", digits => new string(digits.Value.Reverse().ToArray()));
        }
        return string.Join("\n", lines);
    }

    private static bool IsRightToLeft(string language)
    {
        Load();
        return rightToLeftLanguages.Contains(language);
    }

    private static string Lookup(string key)
    {
        Load();
        string text;
        if (key != null && translations[usedLanguage].TryGetValue(key, out text) && text.Length > 0)
        {
            return text;
        }
        return null;
    }

    private static void Load()
    {
        if (translations != null)
        {
            return;
        }

        translations = new Dictionary<string, Dictionary<string, string>>();
        isoCodeToLanguageName = new Dictionary<string, string>();
        rightToLeftLanguages = new List<string>();

        TextAsset file = Resources.Load(TranslationsPath) as TextAsset;
        if (file == null)
        {
            Debug.LogError("Translator: no translations file " + TranslationsPath);
            translations[DefaultLanguage] = new Dictionary<string, string>();
            return;
        }

        string[] rows = file.text.Replace("\r", string.Empty).Split('\n');
        string[] isoCodes = rows[0].Split('\t');
        string[] names = rows[1].Split('\t');
        string[] rightToLeftFlags = rows[2].Split('\t');
        for (int column = 1; column < names.Length; column++)
        {
            translations[names[column]] = new Dictionary<string, string>();
            isoCodeToLanguageName[isoCodes[column]] = names[column];
            if (rightToLeftFlags[column] == "1")
            {
                rightToLeftLanguages.Add(names[column]);
            }
        }

        for (int row = 3; row < rows.Length; row++)
        {
            string[] cells = rows[row].Split('\t');
            for (int column = 1; column < cells.Length && column < names.Length; column++)
            {
                translations[names[column]][cells[0]] = cells[column];
            }
        }
    }
}
