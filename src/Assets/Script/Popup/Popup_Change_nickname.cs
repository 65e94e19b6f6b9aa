/*
 * Handles the nickname-change confirmation. Yes checks the typed text locally, sends it to the
 * server, and on reply stores the new name and change time before reporting true through the
 * select callback. No and the device back button report false.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_Change_nickname : YesNoPopUp
{
	[SerializeField]
	private Text	ChangeNickname = null;	

	public override void OnClickYesButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
		// The length check runs before the content check, so text that fails both shows only the
		// over-max-character message; either failure returns without sending and leaves the popup
		// open.
		if( Util.IsInvalidNickName( ChangeNickname.text ) == true )
		{
			UIManager.Instance.OpenConfirmPopUp( LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.dial_title_locale , 6 ),
			                                    Util.Dial_Locale( LOCALE_INDEX.over_max_char_count ) );
			return;
		}

		if( Util.IsInvalidString(ChangeNickname.text) == true )
		{
			UIManager.Instance.OpenConfirmPopUp( LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.dial_title_locale , 6 ),
			                                    Util.Dial_Locale( LOCALE_INDEX.not_use_string ) );
			return;
		}

		QPacket tPacket = new QPacket( "changeNickNamePage" , PACKET_TYPE.POST );
		tPacket.Params.Add("nickName" , ChangeNickname.text );
		TestServer.Instance.Send(tPacket , ChangeNickname_CallBack );
	}

	/// <summary>
	/// The input text is read again here rather than captured at send time, so it must not change
	/// while the request is pending; obj[0] must be the server's DateTime for the change.
	/// </summary>
	private void ChangeNickname_CallBack(object[] obj )
	{
		DateTime pNickTime = (DateTime)obj[0];
		
		UserDataManager.Name.Value				= ChangeNickname.text;
		UserDataManager.User_Nickname_Time		= pNickTime;

		// The caller is told only after local user data is updated, so a handler that reads
		// UserDataManager.Name sees the new value.
		OnClickButton( true );
	}

	public override void OnClickNoButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_cancel );
		OnClickButton( false );
	}

	private void OnClickButton( bool isTrue )
	{
		Util.Invoke( _onSelectEvent , PopupId , isTrue );
	}

	/// <summary>
	/// The back button is bound only while the popup is active, so a hidden popup never answers it.
	/// </summary>
	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickNoButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickNoButton;
	}

	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open (popupId, onselectEvent);

	}
}
