/*
 * Main menu popup that routes each button to another screen or popup, playing a touch sound first.
 * Achievements, serial code and ball book switch the game UI state and close this popup. Options
 * closes it before opening the option popup. Tips, purchase info and the terms dialog open on top
 * of it. Notices are fetched from the server and shown only when the reply has entries. Opening
 * refreshes two badge counts, and the device back button closes the popup while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPopUp : BasePopUpFrame
{
    [SerializeField]
    private Text[] MenuNewCount;

    [SerializeField]
    private Button BuyInfomation;

    public void OnClickAchievementButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_achievement_list);
        // PopupId is the id this popup was opened with, so UIManager closes exactly this popup.
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    private void OnCloseAchivement(int popUpId, object value)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popUpId);
    }

    public void OnClickOptionButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_option", null);
    }

    private void OnCloseOption(int popUpId, object value)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popUpId);
    }

    public void OnClickTipButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_tips", null);
    }


    public void OnClickSerial_CodeButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_serialcode);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    public void OnClickNoticeButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        QPacket req = new QPacket("requestInformationPage", PACKET_TYPE.POST);
        // Sends the configured country code as country_code, and the reply arrives in
        // RequestInfomation_CallBack.
        req.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
        SingletoneMonobehaviour<TestServer>.Instance.Send(req, RequestInfomation_CallBack, false);
    }

    private void RequestInfomation_CallBack(object[] obj)
    {
        informationData data = obj[0] as informationData;

        // An empty entry list opens nothing and shows the player no message.
        if (data.entry.Count != 0)
        {
            // The reply object is the popup's only parameter, and the popup's selection is closed
            // through OnClick_Webview.
            SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_notice_list", new object[] { data }, OnClick_Webview);
        }
    }

    private void OnClick_Webview(int popupid, object obj)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    public void OnClickOrdinanceButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        string url = string.Empty;

        url = "http://asset.gamestudio.example/team_of_service/jp.txt";

        // The dialog gets an object array of false, the terms text address and null. Its selection
        // goes to OnClick_Webview, which plays a touch sound and closes that dialog.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Agree", new object[] { false, url, null }, OnClick_Webview);
    }

    private void Ordinance_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }

    public void OnClickBuyInfoButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_payment_info", OnClick_Webview);
    }

    public void OnClickBallBook()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_BallList);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so the back button closes this popup only while it
        // is enabled.
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    // SE 사운드 추가
    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        // The creation sound plays before the base open, then the badges refresh.
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
        base.Open(popupId, onselectEvent);
        Set_NewCount();
        // The purchase info button is made visible on every open.
        BuyInfomation.gameObject.SetActive(true);
    }

    private void Set_NewCount()
    {
        int count = 0;

        // Badge 0 shows daily and weekly achievements combined, so 2 and 3 give 5; badge 1 shows
        // the new ball book count alone. MenuNewCount must hold at least two labels.
        count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.ACHIEVEMENT);
        count += Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.WEEKACHIEVEMENT);

        Util.Set_NewCount(MenuNewCount[0], count);

        count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWBALL_BOOK);

        Util.Set_NewCount(MenuNewCount[1], count);
    }
}
