/*
 * Lets a new user pick a nickname and join. Btn_Join checks the typed text locally and sends a
 * joinUserPage request. Join_CallBack then stores the returned user data, closes this popup by its
 * id and hands control back to the game scene's web login.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Popup_Nickname : BaseTextPopUpFrame
{
    [SerializeField] private Text Input_Nickname;


    System.Action _onFinishLogIn;
    int _indexPopupLoading;

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp();
    }

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
    }

    public void Btn_Join()
    {
        // Each check that fails shows a confirm dialog and returns, so no request is sent for a
        // rejected name.
        if (Util.IsInvalidNickName(Input_Nickname.text))
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6), Util.Dial_Locale(LOCALE_INDEX.over_max_char_count));
            return;
        }

        if (Util.IsInvalidString(Input_Nickname.text))
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6), Util.Dial_Locale(LOCALE_INDEX.not_use_string));
            return;
        }

        QPacket packet = new QPacket("joinUserPage", PACKET_TYPE.POST);
        packet.Headers.Add("nativesessionid", UserDataManager.nativeSessionId);
        packet.Params.Add("nickName", Input_Nickname.text);
        packet.Params.Add("appVersion", BumperSettings.GetInstance().Version);
        packet.Params.Add("continent_code", "123");
        packet.Params.Add("country_code", BumperSettings.GetInstance().CountryCode);
        packet.Params.Add("pushID", NotificationManager.RegistrationId);
        // Only the whole-hour part of the UTC offset is sent: an offset of +05:30 becomes "5" and
        // -03:30 becomes "-3".
        packet.Params.Add("time_zone", System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now).Hours.ToString());
        packet.Params.Add("bundleType", "1");
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Join_CallBack, false);
    }

    public void Join_CallBack(object[] obj)
    {
        // This runs on the server reply; obj[0] must be a joinUserPage, otherwise the cast yields
        // null and reading userbase throws.
        UserBase usd = (obj[0] as joinUserPage).userbase;
        Util.Set_UUID();
        Singletone<UserDataManager>.Instance.Set_User_Data(usd);
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
        GameScene.Instance.FinishWebLogin();
    }
}
