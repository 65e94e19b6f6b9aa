/*
 * Loads a JSON text resource once, in the constructor, into a string table and a tip-page table
 * whose entries each hold three language variants. Lookups pick the variant for
 * UserDataManager.GameConfigData.Language at call time, so a language change applies from the next
 * call. A missing key returns the key itself, and a missing tip or page returns an empty string.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 로케일 시트를 받기 전에 쓰는 문자열 (Resources/Txt/TemporaryLocalizeStrings)
/// strings : 키 -> [한국어, 영어, 일본어], tips : 팁 키 -> 페이지 목록
/// </summary>
public class TemporaryLocalizeStrings
{
    private const string RESOURCE_PATH = "Txt/TemporaryLocalizeStrings";

    private Dictionary<string, LocalizeString> _strings = new Dictionary<string, LocalizeString>();
    private Dictionary<string, LocalizeString[]> _tips = new Dictionary<string, LocalizeString[]>();

    public TemporaryLocalizeStrings()
    {
        TextAsset asset = Resources.Load<TextAsset>(RESOURCE_PATH);
        // Without the asset both tables stay empty, so every GetString call returns its key.
        if (asset == null)
        {
            JJDebug.LogError("TemporaryLocalizeStrings : " + RESOURCE_PATH + " not found");
            return;
        }

        JSONNode root = JSON.Parse(asset.text);
        JSONNode strings = root["strings"];
        foreach (string key in strings.Keys)
        {
            _strings.Add(key, Create_String(strings[key]));
        }

        JSONNode tips = root["tips"];
        foreach (string key in tips.Keys)
        {
            LocalizeString[] pages = new LocalizeString[tips[key].Count];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = Create_String(tips[key][i]);
            }
            _tips.Add(key, pages);
        }
    }

    LocalizeString Create_String(JSONNode node)
    {
        // Reads the first three array entries, in order, as the three languages.
        return new LocalizeString(node[0].Value, node[1].Value, node[2].Value);
    }

    public string GetString(string key)
    {
        LocalizeString text;
        if (!_strings.TryGetValue(key, out text))
        {
            return key;
        }
        return text.GetString(UserDataManager.GameConfigData.Language);
    }

    public string GetString(string key, int value)
    {
        // A text of "{0} left" with 3 gives "3 left"; for an unknown key, the key itself is used
        // as the format.
        return string.Format(GetString(key), value);
    }

    public Dictionary<string, LocalizeString[]> GetTips()
    {
        // Returns the live table rather than a copy, so changes made by the caller affect later
        // lookups.
        return _tips;
    }

    public string GetTipsString(string key, int page)
    {
        LocalizeString[] pages;
        // Pages start at 0; an index below 0 or at or past the page count gives an empty string.
        if (!_tips.TryGetValue(key, out pages) || page < 0 || page >= pages.Length)
        {
            return string.Empty;
        }
        return pages[page].GetString(UserDataManager.GameConfigData.Language);
    }
}
