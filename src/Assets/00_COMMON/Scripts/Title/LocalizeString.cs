using UnityEngine;

// one text in the languages the game speaks, for the strings needed before the locale sheets arrive (TemporaryLocalizeStrings)
public class LocalizeString
{
    public string Korean;
    public string English;
    public string Japanese;

    public LocalizeString(string korean, string english, string japanese)
    {
        Korean = korean;
        English = english;
        Japanese = japanese;
    }

    // like LocaleDataManager: Japanese for the languages the game doesn't speak
    public string GetString(SystemLanguage language)
    {
        switch (language)
        {
        case SystemLanguage.Korean:
            return Korean;
        case SystemLanguage.English:
            return English;
        default:
            return Japanese;
        }
    }
}
