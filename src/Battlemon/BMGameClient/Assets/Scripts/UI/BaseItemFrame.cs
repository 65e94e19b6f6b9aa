/*
 * Base for clickable list items that turns pointer input into a click callback, or into a press
 * callback once the pointer has been held for half a second, and that localizes its Text children.
 * OnPointerDown starts the Press_Timer coroutine only when a press callback is set. OnPointerClick
 * stops that timer and fires the click only if less than 0.5 s was counted, and pointer exit or
 * Drag(true) cancel the timer. Awake collects the texts whose names are ui locale keys, and
 * OnEnable with Convert_Locale rewrites them when the game language changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public abstract class BaseItemFrame : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler
{
    public delegate void Item_Event(BaseItemFrame item_obj);

    public Item_Event Click_Event = null;
    public Item_Event Press_Event = null;

    protected bool _DragCheck = false;

    public bool DragCheck
    {
        get
        {
            return _DragCheck;
        }
    }

    /// <summary>
    /// Seconds the pointer has been held, counted only by Press_Timer; with no press callback set
    /// it stays 0, so every click counts as short.
    /// </summary>
    private float Click_Time = 0f;

    protected string str_prefab_name = null;

    public void OnPointerDown(PointerEventData eventdata)
    {
        Click_Time = 0f;

        if (null != Press_Event)
        {
            StartCoroutine("Press_Timer");
        }
    }

    public void OnPointerClick(PointerEventData eventdata)
    {
        // Stopping the timer here means a press released before 0.5 s never reaches Press_Event.
        StopCoroutine("Press_Timer");

        // E.g. released after 0.3 s the count is about 0.3 and the click fires; released after 0.6
        // s the press has already fired and the click is skipped.
        if (Click_Time < 0.5f)
        {
            if (null != Click_Event)
            {
                Click_Event(this);
            }
        }
    }

    public void OnPointerExit(PointerEventData eventdata)
    {
        if (null != Press_Event)
        {
            StopCoroutine("Press_Timer");
        }
    }

    /// <summary>
    /// Null arguments leave the existing callback in place, so this method cannot clear a callback.
    /// </summary>
    public void Set_Event_CallBack(Item_Event click_event, Item_Event press_event = null)
    {
        if (null != click_event)
        {
            Click_Event = click_event;
        }
        if (null != press_event)
        {
            Press_Event = press_event;
        }
    }

    private bool Dragging = false;
    public void Drag(bool state)
    {
        Dragging = state;
        if (state)
        {
            StopCoroutine("Press_Timer");
        }
    }

    /// <summary>
    /// Adds frame time after each frame until the total reaches 0.5 s, e.g. about 30 frames of
    /// 0.017 s; the press then fires unless Dragging is true at that point.
    /// </summary>
    IEnumerator Press_Timer()
    {
        while (Click_Time < 0.5f)
        {
            yield return new WaitForEndOfFrame();
            Click_Time += Time.deltaTime;
        }
        if (true == Dragging)
        {
            yield break;
        }

        if (null != Press_Event)
        {
            Press_Event(this);
        }
        yield break;
    }

    public virtual void Set_Data(object[] item_data)
    {

    }

    public virtual void Default_ClickEvent(BaseItemFrame item_obj)
    {

    }

    public virtual void Default_PressEvent(BaseItemFrame item_obj)
    {

    }

    public virtual BaseItemFrame Copy()
    {
        return null;
    }

    public virtual object[] Get_Data()
    {
        return null;
    }

    public virtual void Enable(string msg, bool disable, bool drag)
    {

    }

    protected virtual void Awake()
    {
        // Inactive children are included; only Texts whose GameObject name is a ui_locale key are
        // rewritten and kept for later language changes.
        Text[] texts = transform.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < texts.Length; ++i)
        {
            if( Singletone<LocaleDataManager>.Instance.IsContain(LOCALE_DATA.ui_locale, texts[i].name) )
            {
                texts[i].text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, texts[i].name);
                locale_text.Add(texts[i]);
            }
        }
        // Recorded so OnEnable can tell whether the language changed while this item was disabled.
        _eLastLanguage = UserDataManager.GameConfigData.Language;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so only enabled items receive language changes.
        LocaleDataManager.OnChangeLanguage += Convert_Locale;
        if ( _eLastLanguage != UserDataManager.GameConfigData.Language)
        {
            Convert_Locale( UserDataManager.GameConfigData.Language );
        }
    }

    void OnDisable()
    {
        LocaleDataManager.OnChangeLanguage -= Convert_Locale;
    }

    public virtual void Convert_Locale(SystemLanguage eLanguage)
    {
        for (int i = 0; i < locale_text.Count; ++i )
        {
            // The lookup uses only each Text's name; eLanguage is just recorded as the last
            // applied language.
            string locale_string = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, locale_text[i].name);
            ( locale_text[i] as Text).text = locale_string;
        }
        _eLastLanguage = eLanguage;
    }

    private List<Text> locale_text = new List<Text>();
    private SystemLanguage _eLastLanguage;
}
