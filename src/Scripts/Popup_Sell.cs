/*
 * Asks the user to confirm a sale and reports the answer as an int: 1 for yes and 2 for no, with
 * the back key counting as no.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Popup_Sell : BaseTextPopUpFrame
{
    private const string EFFECT_LABEL = "lb_Power";

    [SerializeField] private Text   Sell_Price;
    [SerializeField] private Text   SkillName;
    [SerializeField] private Text   EffectLabel;
    [SerializeField] private Text   BeforeText;
    [SerializeField] private Text   AfterText;

    public void OnClickConfirmButton()
    {
        Util.Invoke(_onSelectEvent, PopupId, 2);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        // param holds the comment and the price first; the skill index, the before value and the
        // after value follow at positions 2 to 4 only for a skill sale.
        _commentLabel.text = param[0].ToString();        
        Sell_Price.text = param[1].ToString();
        // With fewer than five entries, the skill name, the values and the effect label keep
        // whatever text they had.
        if (param.Length < 5) return;

        int index = (int)param[2];
        // Unboxing needs the exact boxed type: param[2] must be a boxed int and param[3] and
        // param[4] boxed floats, or the cast throws InvalidCastException.
        float before = (float)param[3];
        float after = (float)param[4];

        SkillName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.active_skill_name_locale, index);
        BeforeText.text = before.ToString() + "%";
        AfterText.text = after.ToString() + "%";

        EffectLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, EFFECT_LABEL);
    }

    public void Btn_Yes()
    {
        Util.Invoke(_onSelectEvent, PopupId, 1);
    }

    public void Btn_No()
    {
        Util.Invoke(_onSelectEvent, PopupId, 2);
    }
}
