/*
 * Looks up another player by ID and offers to send them a friend request. The search button
 * appears only after the input field finishes editing, which also stores the text in Input_ID.
 * Searching strips periods and commas, trims the ID and posts getFriendInfoPage with findType "1".
 * The reply is kept in frienddata and its leader ball is shown in a request popup. A yes answer
 * posts inviteFriendPage with that user's user_idx.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class Friend_Search : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] private InputField _idInputField;
	[SerializeField] private GameObject _searchButton;
	[SerializeField] private Text UserID;
	#endregion
	
	#region Private_Parameter
	string Input_ID;		// 입력받은 아이디
	getFriendInfoPage frienddata;
	#endregion
	
	#region Public_Method
	public override void Open(object param)
	{
		base.Open(param);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		UserID.text = UserDataManager.userid.Value;
		// Hidden until OnEndInputId runs, so Input_ID is set before OnClickSearchButton can use
		// it.
		_searchButton.SetActive(false);
	}
	public override void Close()
	{
		base.Close();
		_idInputField.text = string.Empty;
	}
	public void OnEndInputId()
	{
		_searchButton.SetActive(true);
		Input_ID = _idInputField.text;
	}
	private void OnConfirm(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
	}
	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
	}
	public void OnClickSearchButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		QPacket	SearchFriendPacket = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);
		SearchFriendPacket.Params.Add("findType", "1");
		// e.g. " 12.345,678" becomes "12345678" after the removals and Trim.
		Input_ID = Input_ID.Replace(".", string.Empty);
		Input_ID = Input_ID.Replace(",", string.Empty);
		Input_ID = Input_ID.Trim();
		
		SearchFriendPacket.Params.Add("friendId", Input_ID);
		SingletoneMonobehaviour<TestServer>.Instance.Send(SearchFriendPacket, SearchFriend_CallBack, false);
	}
	private void SearchFriend_CallBack(object[] obj)
	{
		frienddata = (getFriendInfoPage)obj[0];
		// A default RBallInfo is passed on if no ball's key matches leader_ball_key.
		RBallInfo ball_info = new RBallInfo();
		for(int i = 0; i < frienddata.ball_list.Count; i++)
		{
			if(frienddata.ball_list[i].ball_key == frienddata.leader_ball_key)
			{
				ball_info = frienddata.ball_list[i];
				break;
			}
		}
		
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Friend_Request", new object[]{ball_info, frienddata.nick_name, frienddata.user_level}, OnClick_Popup);
	}
	private void OnClick_Popup(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
		if((bool)value)
		{
			QPacket RequestFriend = new QPacket("inviteFriendPage", PACKET_TYPE.POST);
			// Uses frienddata from the latest search reply.
			RequestFriend.Params.Add("friendIdx", frienddata.user_idx.ToString());
			// No callback is given, so the reply is not handled here.
			SingletoneMonobehaviour<TestServer>.Instance.Send(RequestFriend, null, false);
		}
	}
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
	#endregion
}
