using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from Resources/Localization.txt, one line per key: key, Chinese and English
/// separated by tabs. Chinese systems get the Chinese column, every other language the English.
/// </summary>
public static class ZHLocalization
{
    private static Dictionary<string, string[]> texts;

    private static bool chinese = IsChinese(Application.systemLanguage);

    private static bool IsChinese(SystemLanguage language)
    {
        return language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional;
    }

    /// <summary>
    /// Only texts read after the switch change; screens already shown keep their texts.
    /// </summary>
    public static void ManualSetLanguage(SystemLanguage language)
    {
        chinese = IsChinese(language);
    }

    /// <summary>
    /// An unknown key gives the key itself.
    /// </summary>
    public static string GetString(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string[]>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                string[] fields = line.TrimEnd('\r').Split('\t');
                if (fields.Length >= 3)
                {
                    texts[fields[0]] = fields;
                }
            }
        }
        string[] text;
        if (!texts.TryGetValue(key, out text))
        {
            return key;
        }
        return chinese ? text[1] : text[2];
    }
}
