/*
 * Shows a shop information text and picks a title image by comparing the given title with two
 * locale strings. Confirming, or pressing the back key, plays a touch sound and reports null to
 * the caller.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_Shop_Info : BaseTextPopUpFrame
{
    [SerializeField] private ScrollRect scroll;
    [SerializeField] private Image mTitle;
    
    /// <summary>
    /// Index 0 goes with ordinance name entry 5, and index 1 with entry 7.
    /// </summary>
    private string[] mTitleNames = new string[2]{ "Shop_TitleSpecificBusiness","Shop_TitleAccountSettlement" };

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        Util.Invoke(_onSelectEvent, PopupId, null);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);       

        string Title = param[0].ToString();
        _commentLabel.text = param[1].ToString();

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);

        // A title that matches neither string keeps the previous sprite. The checks are separate
        // ifs, so if both locale strings were equal, the second image would win.
        if (Title == Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 5))
        {    
            mTitle.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), mTitleNames[0]));
        }
        if (Title == Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale,7))
        {         
            mTitle.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), mTitleNames[1]));
        }
    }
}
