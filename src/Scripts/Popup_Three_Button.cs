/*
 * Shows a titled message with labelled buttons and reports the index of the tapped button; the
 * back key reports 3.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Popup_Three_Button : BaseTextPopUpFrame
{
    [SerializeField] private List<Text> Button_Texts;

    public void OnClickConfirmButton()
    {        
        Util.Invoke(_onSelectEvent, PopupId, 3);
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

        _titleLabel.text = param[0].ToString();
        _commentLabel.text = param[1].ToString();

        for (int i = 0; i < Button_Texts.Count; i++)
        {
            // Labels start at param[2], so param needs Button_Texts.Count + 2 entries: three
            // buttons need five, or the index is out of range.
            Button_Texts[i].text = param[i + 2].ToString();
        }
    }

    public void Btn_Button(int index)
    {
        Util.Invoke(_onSelectEvent, PopupId, index);
    }

}
