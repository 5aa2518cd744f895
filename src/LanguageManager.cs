using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// English strings, one "key=text" a line in Resources/Language/en.
/// </summary>
public static class LanguageManager
{
    static Dictionary<string, string> _strings = new Dictionary<string, string>();

    public static void Init()
    {
        _strings.Clear();
        foreach (string line in Resources.Load<TextAsset>("Language/en").text.Split('\n'))
        {
            string[] pair = line.Split('=', 2);
            if (pair.Length == 2)
            {
                _strings[pair[0].Trim()] = pair[1].Trim();
            }
        }
    }

    /// <summary>The key itself when it has no text.</summary>
    public static string GetStringForKey(string p_key)
    {
        string text;
        return _strings.TryGetValue(p_key, out text) ? text : p_key;
    }
}
