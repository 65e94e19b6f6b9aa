/*
 * Answers a yes/no prompt. Either button plays a touch sound and reports true for yes or false for
 * no through the caller's select event.
 */
using UnityEngine;
using UnityEngine.UI;

public class Regist_Account : YesNoPopUp
{
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public override void OnClickYesButton()
    {
        OnClickButton(true);
    }

    public override void OnClickNoButton()
    {
        OnClickButton(false);
    }

    private void OnClickButton(bool istrue)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        Util.Invoke(_onSelectEvent, PopupId, istrue);
    }
}
