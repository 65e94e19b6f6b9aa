/*
 * Turns parsed locale rows into per-language text lists and groups them into sheets keyed by
 * LOCALE_DATA. Each locale_data_Item takes its id from either the numeric id or the UI label name
 * and stores twelve strings in a fixed order, and GetString maps a SystemLanguage to a slot in
 * that order. The table indexes sheets by Type, rebuilt from List by Initialize or added one at a
 * time by SaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

[Serializable]
public class locale_data_Item
{
    public string id = string.Empty;
    public List<string> texts = new List<string>();
    /// <summary>
    /// isintid picks the id source: temp.id as a string when true, ui_labels_name otherwise.
    /// </summary>
    public locale_data_Item(bool isintid, JSONNode json)
    {
        // The target type is resolved by name at run time, and the result is cast with as, so temp
        // is null if the parser returns something else.
        object data = Parser.Instance.JsonParser(Type.GetType("RLocaleData"), json);
        RLocaleData temp = data as RLocaleData;
        if (isintid == true)
            id = temp.id.ToString();
        else
            id = temp.ui_labels_name;
        // The order of these adds fixes the slot each GetString case reads; reordering them would
        // return the wrong languages.
        texts.Add(temp.kor_locale);
        texts.Add(temp.eng_locale);
        texts.Add(temp.jpn_locale);
        texts.Add(temp.chn1_locale);
        texts.Add(temp.chn2_locale);
        texts.Add(temp.fra_locale);
        texts.Add(temp.deu_locale);
        texts.Add(temp.ita_locale);
        texts.Add(temp.prt_locale);
        texts.Add(temp.nld_locale);
        texts.Add(temp.sample1_locale);
        texts.Add(temp.sample2_locale);
    }

    public locale_data_Item() { }
    /// <summary>
    /// Chinese shares slot 3 with ChineseSimplified. Slots 5 to 11 have no case, and any other
    /// language yields string.Empty.
    /// </summary>
    public string GetString(SystemLanguage language)
    {
        switch (language)
        {
        case SystemLanguage.Korean:
            return texts[0];
        case SystemLanguage.English:
            return texts[1];
        case SystemLanguage.Japanese:
            return texts[2];
        case SystemLanguage.ChineseSimplified:
            return texts[3];
        case SystemLanguage.ChineseTraditional:
            return texts[4];
        case SystemLanguage.Chinese:
            return texts[3];
        default:
            return string.Empty;
        }
    }
}

[Serializable]
public class locale_data_sheet
{
    public LOCALE_DATA Type;
    public bool IsIntId;
    public List<locale_data_Item> List = new List<locale_data_Item>();
}

[Serializable]
public class locale_data_DataTable : BaseDataTable
{
    public List<locale_data_sheet> List = new List<locale_data_sheet>();

    [NonSerialized]
    private readonly Dictionary<LOCALE_DATA, locale_data_sheet> _dictionary = new Dictionary<LOCALE_DATA, locale_data_sheet>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.Type, item);
        }
    }

    public override void SaveData(object obj)
    {
        locale_data_sheet item = obj as locale_data_sheet;
        List.Add(item);
        _dictionary.Add(item.Type, item);
    }

    public locale_data_sheet GetData(LOCALE_DATA localeData)
    {
        if (this._dictionary.ContainsKey(localeData))
            return this._dictionary[localeData];
        else
            return null;
    }
}
