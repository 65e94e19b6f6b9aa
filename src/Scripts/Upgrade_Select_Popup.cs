/*
 * Lets the user choose what to upgrade and reports 1 for the ball button or 2 for the equipment
 * button. Confirm closes the popup by its id without reporting a choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade_Select_Popup : BasePopUpFrame
{
    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }

    public void Btn_Ball_Upgrade()
    {
        Util.Invoke(_onSelectEvent, PopupId, 1);
    }

    public void Btn_Equip_Upgrade()
    {
        Util.Invoke(_onSelectEvent, PopupId, 2);
    }
}
