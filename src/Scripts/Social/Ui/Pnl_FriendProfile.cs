/*
 * Shows a friend's profile by user id and runs a present-sending confirmation flow. The panel
 * closes itself when the id is unknown or the back button is used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Pnl_FriendProfile : BaseUserProfile
{
    #region Serialized Attribute
    [SerializeField]
    private Text _friendNameLabel;
    #endregion

    #region Public Methods
    public override void Open(object param)
    {
        base.Open(param);

        // The param must be a boxed ulong; unboxing a boxed int or any other type throws
        // InvalidCastException.
        ulong uid = (ulong)param;

        //1. UserData에서 유저 정보를 받아와 NameString을 채워준다
        FriendInfo fInfo = UserDataManager.FriendInfos.GetData(uid);

        // An unknown uid logs an error and closes the panel instead of showing an empty name.
        if (fInfo == null)
        {
            JJDebug.LogError("Invalid Friend Uid : " + uid);
            OnClickBackButton();
            return;
        }

        _friendNameLabel.text = fInfo.UserName;
    }
    //Button 처리
    public void OnClickSendPresentButton()
    {
        JJDebug.Log("Send present");
        //"선물을 보내겠습니까?
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 16), Util.Dial_Locale(LOCALE_INDEX.send_present_friend), OnConfirmSend);
    }
    /// <summary>
    /// Closes the yes/no popup, and only on yes opens a confirmation popup whose callback just
    /// closes it.
    /// </summary>
    private void OnConfirmSend(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        if ((bool)value)
        {
            //선물이 선물상자로 이동되었습니다.
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 16), Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 31), OnConfirm);
        }
    }
    private void OnConfirm(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }
    public void OnClickBackButton()
    {
        GameSceneController.Instance.CloseUi(this);
    }

    #endregion

    #region Support
    private void OnEnable()
    {
        // Paired with OnDisable so the back button closes this panel only while it is active.
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }
    #endregion
}
