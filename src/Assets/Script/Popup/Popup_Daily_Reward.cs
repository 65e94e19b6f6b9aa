/*
 * Shows the login bonus calendar from the attendance JSON in mParams[0]. It fills one reward slot
 * per table row, grays out and marks days already reached, and picks a weekly or event title from
 * the bonus id. Confirm or back closes the popup and starts the tutorial if it has not booted yet.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class Popup_Daily_Reward : BasePopUpFrame
{
	private const		string									LOCALE_LB_WEEKLY_BONUS = "lb_Weekly_Bonus";
	private const		string									LOCALE_LB_EVENT_DAILY_BONUS = "lb_Event_Daily_Release_Bonus";
	
	[SerializeField]
	private Transform					Reward_List 		= null;

	[SerializeField]
	public List<ItemReward>				ItemRewardList;

	[SerializeField]
	private Text 						label_weekly_bonus_text = null;

	[SerializeField]
	private Image						Banner				= null;


	/// <summary>
	/// The slot widgets for one day's reward, assigned in the inspector; ItemRewardList needs at
	/// least as many entries as the bonus table returns rows.
	/// </summary>
	[Serializable]
	public struct ItemReward
	{
		public	Image		Thumbnail;
		public	Text		Amount;
		public	Image		Frame;
		public	Image		GetIcon;
	}


	public void OnClickConfirmButton()
	{
		// The popup closes before the tutorial check, so the tutorial starts with this popup
		// already gone.
		UIManager.Instance.ClosePopUp( PopupId );

		if( false == TutorialManager.Instance.IsBoot() )
		{
			TutorialManager.Instance.SetEnabled( true );
			TutorialManager.Instance.BootTutorial();
		}
	}

	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}

	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}
	

	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open(popupId, onselectEvent);
		
		JSONNode tLoginAttend = mParams[0] as JSONNode;

		// LoginBonusID picks the reward rows, and DayIndex is the player's current day in that
		// bonus.
		List<LoginBonusRewards_item> tLoginBonusRewards = DataTableManager.Instance.LoginBonusRewards_DataTable.GetData( tLoginAttend[ "LoginBonusID" ].AsInt );
		
		for (int i = 0; i < tLoginBonusRewards.Count ; i++)
		{
			// A day counts as received when the player's DayIndex has reached it; with DayIndex 3,
			// rows for days 1 to 3 get the get icon and gray tint, and later days keep their
			// colors.
			bool isGet	= ( tLoginAttend[ "DayIndex" ].AsInt >= tLoginBonusRewards[i].DayIndex );

			// The thumbnail is looked up with count 1 because only the image is needed; the real
			// count goes into Amount.
			ItemRewardList[i].Thumbnail.sprite	= Util.LoadTextureToSprite( Util.TypeIdCountToThumbnail( new TypeIdCount( tLoginBonusRewards[i].RewardType , tLoginBonusRewards[i].RewardID , 1 ) ) );
			ItemRewardList[i].Amount.text		= tLoginBonusRewards[i].RewardCount.ToString( );
			ItemRewardList[i].GetIcon.enabled	= isGet;

			if( isGet )
			{
				ItemRewardList[i].Thumbnail.color	= Color.gray;
				ItemRewardList[i].Frame.color		= Color.gray;
				ItemRewardList[i].Amount.color		= Color.gray;

			}
		}

		SetTitle( tLoginAttend );

		List<LoginBonuses_item > tLoginBonuses = DataTableManager.Instance.LoginBonuses_DataTable.GetData( tLoginAttend[ "LoginBonusID" ].AsInt );

		SetBanner( tLoginAttend , tLoginBonuses[0] );
	}
	
	public void SetTitle( JSONNode aLoginAttend )
	{
		// Bonus ids up to and including 10000 use the weekly bonus label, and higher ids use the
		// event daily bonus label.
		if( aLoginAttend[ "LoginBonusID" ].AsInt <= 10000 )
		{
			label_weekly_bonus_text.text	= LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.ui_locale , LOCALE_LB_WEEKLY_BONUS );
			return;
		}

		label_weekly_bonus_text.text	= LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.ui_locale , LOCALE_LB_EVENT_DAILY_BONUS );
	}

	public void SetBanner( JSONNode iLoginAttend , LoginBonuses_item iLoginBonus )
	{

		if( null == Banner )
			return;
	}
}
