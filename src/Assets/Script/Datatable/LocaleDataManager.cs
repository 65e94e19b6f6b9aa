/*
 * Holds the loaded locale sheets and the current display language, and looks up strings by sheet
 * type and id. Sheets arrive one at a time through Set_LocaleTable, which creates the table on the
 * first call. Change_Language raises the static OnChangeLanguage event only when the language
 * actually changes. Init raises it whenever the table already exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocaleDataManager : Singletone<LocaleDataManager>
{    
    locale_data_DataTable _locale_data_DataTable;

    public static event Action<SystemLanguage> OnChangeLanguage;

    SystemLanguage _loadedLanguage = SystemLanguage.Unknown;

    public LocaleDataManager()
    {
        SystemLanguage language = UserDataManager.GameConfigData.Language;

        // Any language other than Japanese, Korean or English falls back to Japanese; a saved
        // French setting, for example, becomes Japanese.
        if (language != SystemLanguage.Japanese && language != SystemLanguage.Korean && language != SystemLanguage.English)
        {
            language = SystemLanguage.Japanese;
        }

        Init(language);
    }

    public void Set_LocaleTable(locale_data_sheet localescheet)
    {
        if (_locale_data_DataTable == null)
        {
            _locale_data_DataTable = ScriptableObject.CreateInstance<locale_data_DataTable>();
        }

        _locale_data_DataTable.SaveData(localescheet);
    }

    public bool IsLanguage(SystemLanguage language)
    {
        return _loadedLanguage == language;
    }

    public void Change_Language(SystemLanguage language)
    {
        if (_loadedLanguage != language)
        {
            _loadedLanguage = language;

            Util.Invoke(OnChangeLanguage, language);
        }
    }

    public void Init(SystemLanguage language)
    {
        // The language is recorded even when no sheets are loaded yet; in that case the method
        // returns without raising the event.
        _loadedLanguage = language;
        if (_locale_data_DataTable == null)
            return;
        
        _locale_data_DataTable.Initialize();
        _loadedLanguage = language;

        Util.Invoke(OnChangeLanguage, language);
    }

    /// <summary>
    /// Returns exactly what GetStrings finds. The int overload below first turns the id into its
    /// decimal text.
    /// </summary>
    public string GetFirstString(LOCALE_DATA type, string id)
    {
        return GetStrings(type, id);
    }

    public string GetFirstString(LOCALE_DATA type, int id)
    {
        return GetFirstString(type, id.ToString());
    }
    
    string GetStrings(LOCALE_DATA type, string id)
    {
        // Gives null when no table or no sheet of this type exists, but an empty string when only
        // the id is missing, so callers can tell the two cases apart.
        if (_locale_data_DataTable == null)
            return null;

        var dataSheet = _locale_data_DataTable.GetData(type);

        if (dataSheet == null)
        {
            JJDebug.LogError("Invalid type : " + type);
            return null;
        }

        return GetData(dataSheet, id);
    }

    string GetData(locale_data_sheet sheet, string id)
    {
        var data = sheet.List;

        // Scans the sheet row by row and returns the first match, so lookups get slower as the
        // sheet grows.
        foreach (var t in data)
        {
            // This comparison ignores case using the current culture, while IsContain compares
            // ordinally. Under some cultures an id can therefore match in one method but not the
            // other.
            if (string.Compare(t.id, id, true) == 0)
                return t.GetString(_loadedLanguage);
        }

        JJDebug.LogWarning(string.Format("Invalid id {0} in {1}.", id, sheet.Type));
        return string.Empty;
    }

    public bool IsContain(LOCALE_DATA type, string id)
    {
        if (_locale_data_DataTable != null)
        {
            var dataSheet = _locale_data_DataTable.GetData(type);

            if (dataSheet != null)
            {
                var data = dataSheet.List;
                foreach (var t in data)
                {
                    if (string.Compare(t.id, id, StringComparison.OrdinalIgnoreCase) == 0)
                        return true;
                }
            }
        }
        return false;
    }
}
