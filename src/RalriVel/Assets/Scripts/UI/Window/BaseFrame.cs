/*
 * Base for UI frames that keeps Text labels in step with the game language. Awake collects every
 * child Text, inactive ones included, whose object name is a key in ui_locale, fills it and
 * records the language. While enabled, the frame listens for language changes and rewrites those
 * labels. On enable it also catches up on any change made while it was disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 모든 UI의 Wrapper
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class BaseFrame : MonoBehaviour
{
    protected RectTransform _rectTransform;
    public RectTransform RectTransform
    {
        get { return _rectTransform; }
    }

    SystemLanguage _eLastLanguage;

    protected List<Text> locale_text = new List<Text>();

    virtual public void Convert_Locale(SystemLanguage eLanguage)
    {
        for (int i = 0; i < locale_text.Count; ++i)
        {
            // The Text object's name is the lookup key in ui_locale.
            string local_string = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, locale_text[i].name);

            locale_text[i].text = local_string;
        }

        _eLastLanguage = eLanguage;
    }

    protected virtual void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so disabled frames receive no
        // language updates.
        LocaleDataManager.OnChangeLanguage += OnChangeLanguage;

        // Covers language changes that happened while the frame was disabled.
        if (_eLastLanguage != UserDataManager.GameConfigData.Language)
        {
            Convert_Locale(UserDataManager.GameConfigData.Language);
        }
    }

    protected virtual void OnDisable()
    {
        LocaleDataManager.OnChangeLanguage -= OnChangeLanguage;
    }

    public virtual void OnChangeLanguage(SystemLanguage eLanguage)
    {
        Convert_Locale(eLanguage);
    }

    protected virtual void Awake()
    {
        _rectTransform = gameObject.GetComponent<RectTransform>();
        if (_rectTransform == null)
        {
            JJDebug.LogError("No RectTransform in " + name);
        }

        // ui_locale에 text 데이터가 있는 컴포넌트
        Text[] text_components = transform.GetComponentsInChildren<Text>(true);
        if (text_components == null)
            return;
        else
        {
            foreach ( Text t in text_components)
            {
                if ( Singletone<LocaleDataManager>.Instance.IsContain(LOCALE_DATA.ui_locale, t.name))
                {
                    t.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, t.name);
                    locale_text.Add(t);
                }
            }
        }

        // Recorded so OnEnable can skip relocalizing when the language has not changed since
        // Awake.
        _eLastLanguage = UserDataManager.GameConfigData.Language;
    }
}
