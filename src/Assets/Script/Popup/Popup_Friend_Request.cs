/*
 * Shows a friend request with the sender's leader ball, nickname, rank and leader skill name, and
 * reports yes or no to the caller. The back button counts as no.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_Friend_Request : YesNoPopUp
{
	[SerializeField]
	private Transform   Leader_Slot = null;  
	
	[SerializeField]
	private Text        UserNickName = null;
	
	[SerializeField]
	private Text        UserRank = null;
	
	[SerializeField]
	private Text        LeaderSkill = null;
	
	[SerializeField]
	private Text        SkillText = null;

	private RBallInfo	LeaderInfo = null;


	public override void OnClickYesButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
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
	
	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickNoButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickNoButton;
	}
	
	public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
	{
		base.Open(popupId, param, onselectEvent);
		
		// param[0] is the leader's RBallInfo, param[1] the nickname and param[2] the rank; both of
		// the last two are shown through ToString.
		MonsterInfo tInfo = new MonsterInfo( (RBallInfo)param[0] , MonsterInfo.TYPE.MY_BALL );
		
		Item_Character	tCharacter		= Item_Character.Create_Item(  tInfo , ITEM_CHARACTER_TYPE.FRIEND_BALL , Leader_Slot , Vector3.zero , Vector3.one );
		
		UserNickName.text	= param[1].ToString();
		
		UserRank.text		= param[2].ToString();

		int					SkillID		= 0;
		int					SkillLevel	= 1;

		// The skill id comes from the ball's static data and the level from its current
		// skill_level, replacing the defaults above.
		SkillID = tInfo.Ball_Data.leader_pass_skill_id;
		SkillLevel	= tInfo.skill_level.Value;

		Skill_Info	tInfo1		= Util.Get_Skill_Info(SkillID, SkillLevel );
		
		LeaderSkill.text	= LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.ui_locale  , "lb_leaderskill_title" );
		
		// A null skill lookup shows the empty-skill text instead of a name.
		if( null != tInfo1 )
		{
			SkillText.text		= tInfo1.Skill_Name;
		}
		else
		{
			SkillText.text		= Util.Dial_Locale( LOCALE_INDEX.empty_skill );
		}
	}
}
