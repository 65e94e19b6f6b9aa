/*
 * Asks for a birth year and month, sends them to the server as "YYYY-MM", and reports true once
 * the server replies. Open fills both dropdowns from the current time; back or Cancel reports
 * false.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_Check_Age : YesNoPopUp
{
	[SerializeField]
	private Dropdown    year_dropdown = null;

	[SerializeField]
	private Dropdown    month_dropdown = null;

	private void OnClickConfirmButton()
	{
		// A value of -1 means nothing is selected, and confirming then sends no request.
		if( -1 == year_dropdown.value || -1 == month_dropdown.value )
			return;

		// The month text is parsed and zero-padded, so selecting year 1985 and month "3" sends
		// "1985-03".
		string tString = string.Format( "{0}-{1:00}" , year_dropdown.options[ year_dropdown.value ].text
		                               , Convert.ToInt32( month_dropdown.options[ month_dropdown.value ].text ) );
		
		QPacket tPacket = new QPacket( "setBirthDayPage" , PACKET_TYPE.POST );
		tPacket.Params.Add( "birthDay" , tString );
		TestServer.Instance.Send( tPacket , Regist_Birth_CallBack );
	}

	private void Regist_Birth_CallBack(object[] obj )
	{
		Util.Invoke( _onSelectEvent , PopupId , true );
	}

	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}

	private void OnClickBackButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_cancel );
		Util.Invoke( _onSelectEvent , PopupId , false );
	}

	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open (popupId, onselectEvent);
		
		// Years are listed newest first, so index k shows current_Year - k, across 71 entries from
		// the current year down to current_Year - 70.
		int current_Year = TimeManager.Instance.Now().Year;

		for( int i = current_Year ; i >= (current_Year - 70) ; i-- )
			year_dropdown.options.Add( new Dropdown.OptionData( i.ToString() ) );
		
		for( int i = 1 ; i <= 12 ; i++ )
			month_dropdown.options.Add( new Dropdown.OptionData( i.ToString() ) );

		// Index current_Year - 1980 is the entry showing 1980, so 1980 is preselected; Min clamps
		// it to the last (oldest) entry if that index would run past the list.
		year_dropdown.value		= Mathf.Min( current_Year - 1980 , year_dropdown.options.Count - 1 );
		month_dropdown.value	= 0;
	}

	/// <summary>
	/// Cancel reports false first, then notifies the tutorial.
	/// </summary>
	public void Btn_Cancel()
	{
		OnClickBackButton();
		TutorialManager.Instance.FeedbackFromMenu();
	}

	public void Btn_Ok()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
		OnClickConfirmButton();
	}
}
