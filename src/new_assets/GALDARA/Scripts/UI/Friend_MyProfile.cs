/*
 * Fills a profile panel for the player when Open gets null, or for a friend when it gets a
 * getFriendInfoPage from a server reply. Both branches pick a leader monster and copy its name,
 * level, element and rarity icons and stats into the panel. The thumbnail is then set from that
 * leader. Only the player's own profile shows the comment edit and nickname change buttons.
 * Editing the comment swaps the text for an input field, checks the entry, posts setCommentPage
 * and copies the text into UserDataManager when the reply arrives. Nickname changes are refused
 * with a countdown popup while User_Nickname_Time is still ahead of the current time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ST.UI.ButtonBadge;

public class Friend_MyProfile : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] private Image LeaderThumbnail;
	[SerializeField] private Text User_Nickname;
	[SerializeField] private Text User_ID;
	[SerializeField] private Text Comment;
	[SerializeField] private Text User_Level;
	[SerializeField] private Text LeaderName;
	[SerializeField] private Text LeaderLevel;
	[SerializeField] private GameObject FriendData;
	[SerializeField] private InputField commentInputField;
	[SerializeField] private GameObject editCommentButton;
	[SerializeField] private GameObject nicknamechangebutton;
	[SerializeField] private Text Title;
	[SerializeField] private Status_UI character_ui;
	[SerializeField] private Image LeaderElement;
	[SerializeField] private Image LeaderRarerity;
	#endregion
	
	#region Private_Parameter
	/// <summary>
	/// Records which kind of profile Open last filled; set in both branches.
	/// </summary>
	private enum ProfileType
	{
		MY,
		FRIEND,
	}
	private ProfileType profiletype;
	#endregion
	
	#region Public_Method
	protected override void OnEnable()
	{
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
	}
	public override void Open(object param)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		base.Open(param);
		// Runs first because it re-shows editCommentButton; the friend branch then hides it again,
		// which would not hold if the order were swapped.
		Enable_Input_Comment(false);
		// Six stat slots passed to character_ui; slot 2 is never written here, so it stays 0.
		int[] Status = new int[6];
		MonsterInfo Leader = null;
		
		if(param == null)
		{
			User_Level.text = string.Format("Rank.{0}", UserDataManager.Level.Value);
			Title.text = Util.Dial_Locale(LOCALE_INDEX.myprofile);
			profiletype = ProfileType.MY;
			User_Nickname.text = UserDataManager.Name.Value;
			Comment.text = UserDataManager.Comment.Value;
			User_ID.text = UserDataManager.userid.Value;
			FriendData.SetActive(false);
			
			// The leader is the first member of the current party; the loop breaks on i == 0, so
			// only that entry is read, and an empty party leaves Leader null.
			List<ulong> Leader_Party = UserDataManager.PartyData.GetCurrentParty();
			for(int i = 0; i < Leader_Party.Count; i++)
			{
				MonsterInfo monster_info = UserDataManager.MonsterInfos.GetData(Leader_Party[i]);
				if(i == 0)
				{
					Leader = monster_info;
					string elemental_img_nam = string.Format("ui_attribute_{0}", monster_info.Ball_Data.elemental_id);
					LeaderName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, monster_info.Ball_Data.ball_id);
					LeaderLevel.text = monster_info.level.Value.ToString();
					// The element icon name is "ui_attribute_" plus elemental_id (e.g. id 3 gives
					// "ui_attribute_3"), placed into the BALL_TYPE path template.
					LeaderElement.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_TYPE), elemental_img_nam));
					LeaderRarerity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(monster_info.Ball_Data.rarity_id, 2));
					Status[0] = monster_info.att.Value;
					Status[1] = monster_info.hp.Value;
					Status[3] = monster_info.luck.Value;
					Status[4] = monster_info.def.Value;
					Status[5] = monster_info.sp.Value;
					break;
				}
			}
			
			editCommentButton.SetActive(true);
			nicknamechangebutton.SetActive(true);
		}
		else
		{
			Title.text = Util.Dial_Locale(LOCALE_INDEX.friend_profile);
			profiletype = ProfileType.FRIEND;
			// A direct cast, so any non-null param that is not a getFriendInfoPage throws
			// InvalidCastException.
			getFriendInfoPage friend = (getFriendInfoPage)param;
			User_Level.text = string.Format("Rank.{0}", friend.user_level);
			User_Nickname.text = friend.nick_name;
			User_ID.text = Util.Convert_UserID(friend.user_id);
			Comment.text = friend.comment;
			FriendData.SetActive(true);
			
			for(int i = 0; i < friend.ball_list.Count; i++)
			{
				// Each ball is wrapped in a MonsterInfo so its Key can be compared with
				// leader_ball_key; if none matches, Leader stays null.
				MonsterInfo monster_info = new MonsterInfo(friend.ball_list[i], MonsterInfo.TYPE.MY_BALL);
				if(friend.leader_ball_key == monster_info.Key)
				{
					Leader = monster_info;
					string elemental_img_nam = string.Format("ui_attribute_{0}", monster_info.Ball_Data.elemental_id);
					LeaderName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, monster_info.Ball_Data.ball_id);
					LeaderLevel.text = monster_info.level.Value.ToString();
					LeaderElement.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_TYPE), elemental_img_nam));
					LeaderRarerity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(monster_info.Ball_Data.rarity_id, 2));
					
					Status[0] = monster_info.att.Value;
					Status[1] = monster_info.hp.Value;
					Status[3] = monster_info.luck.Value;
					Status[4] = monster_info.def.Value;
					Status[5] = monster_info.sp.Value;
					break;
				}
			}
			
			editCommentButton.SetActive(false);
			nicknamechangebutton.SetActive(false);
		}
		
		character_ui.Set_Value(Status);
		// Needs Leader set by one of the branches; a null Leader throws NullReferenceException
		// here.
		LeaderThumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), Leader.Ball_Data.resource_name));
 	}
	#endregion
	
	#region Private_Method
	/// <summary>
	/// true shows the input field and hides the comment text and edit button; false restores them
	/// and drops input focus.
	/// </summary>
	void Enable_Input_Comment(bool Onoff)
	{
		editCommentButton.SetActive(!Onoff);
		Comment.gameObject.SetActive(!Onoff);
		commentInputField.gameObject.SetActive(Onoff);
		
		if(Onoff)
		{
			commentInputField.ActivateInputField();
		}
		else
		{
			commentInputField.DeactivateInputField();
		}
	}
	public void OnClickEditCommentButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		Enable_Input_Comment(true);
	}
	public void OnEndEditComment()
	{
		Enable_Input_Comment(false);
		
		// Rejected input opens an error popup and returns, so no packet is sent and the shown
		// comment keeps its old value.
		if(Util.IsInvalidString(commentInputField.text, true))
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6),
																Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 93));
			return;
		}
		
		QPacket packet = new QPacket("setCommentPage", PACKET_TYPE.POST);
		packet.Params.Add("comment", commentInputField.text);
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Change_Comment_CallBack, false);
	}
	private void Change_Comment_CallBack(object[] obj)
	{
		// Reads the input field at reply time, so the stored comment is whatever the field holds
		// when the server answers.
		UserDataManager.Comment.Value = commentInputField.text;
		Comment.text = commentInputField.text;
	}
	public void Change_Nickname()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		if(UserDataManager.User_Nickname_Time > SingletoneMonobehaviour<TimeManager>.Instance.Now())
		{
			TimeSpan nickname_time = UserDataManager.User_Nickname_Time - SingletoneMonobehaviour<TimeManager>.Instance.Now();
			// TimeSpan.Days truncates, so 1 day 20 hours left shows as 1.
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.Next_nickname_time), nickname_time.Days), Close_ConfirmPopup);
			return;
		}
		
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		// When the popup answers, Change_CallBack closes it and redraws the nickname from
		// UserDataManager.Name.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Change_nickname", Change_CallBack, null);
	}
	public void Close_ConfirmPopup(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
	}
	public void Change_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		User_Nickname.text = UserDataManager.Name.Value;
	}
	#endregion
}
