using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts per language: a table of keys, each with a text per language, and the
/// current language kept in PlayerPrefs.
/// </summary>
public static class LangPack
{
    /// <summary>
    /// In the order of the language toggle's buttons in SettingPopup.
    /// </summary>
    public enum LangType
    {
        KOR,
        ENG,
        JPN,
        CHI_S,
        CHI_T,
    }

    private const string LANG_TYPE_KEY = "LANG_TYPE_KEY";
    private const LangType DEFAULT_LANG_TYPE = LangType.ENG;

    // key -> (language name -> text)
    private static Dictionary<string, object> m_table = new Dictionary<string, object>();

    /// <summary>
    /// The current language, kept in PlayerPrefs; English until one is chosen.
    /// </summary>
    public static LangType langType
    {
        get
        {
            return (LangType)PlayerPrefs.GetInt(LANG_TYPE_KEY, (int)DEFAULT_LANG_TYPE);
        }
    }

    /// <summary>
    /// Reads Resources/{path}.json: { "KEY": { "KOR": "...", "ENG": "...", ... }, ... }.
    /// </summary>
    public static void LoadLocalTable(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        m_table = MiniJSON.Json.Deserialize(textAsset.text) as Dictionary<string, object>;
    }

    /// <summary>
    /// The text of the key in the current language (a string.Format pattern where the caller
    /// formats it); the key itself when the table has no text for it.
    /// </summary>
    public static string Get(string key)
    {
        object texts;
        if (m_table.TryGetValue(key, out texts))
        {
            Dictionary<string, object> textDict = texts as Dictionary<string, object>;
            object text;
            if (textDict.TryGetValue(langType.ToString(), out text))
            {
                return (string)text;
            }
        }
        return key;
    }

    /// <summary>
    /// Sets and keeps the language, then sends OnChangeLang to every live object so the views
    /// showing texts re-read them.
    /// </summary>
    public static void ChangeLangType(LangType type)
    {
        PlayerPrefs.SetInt(LANG_TYPE_KEY, (int)type);
        Util.SendMessageToAll("OnChangeLang");
    }
}
