/*
 * Lists incoming friend requests and lets the player accept or reject them. Open clears the
 * REQUEST_FRIEND badge count, then posts getFriendListPage with type "2". It builds one
 * Item_Friend row per result, keyed by friend_idx in All_Request_list. Accept, reject and
 * reject-all send packets whose callbacks destroy the affected rows, remove their keys and redraw
 * the "count/200" label. Clicking a row fetches that user's info and opens the profile state with
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ST.UI.ButtonBadge;

public class Friend_RequestList : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] private Transform Trans_FriendList;
	[SerializeField] private Text Friend_Count;
	#endregion
	
	#region Private_Parameter
	Dictionary<ulong, Item_Friend> All_Request_list = new Dictionary<ulong, Item_Friend>();
	/// <summary>
	/// Denominator of the count label; Close writes the literal "0/200" separately.
	/// </summary>
	int max_request = 200;
	#endregion
	
	#region Public_Method
	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
	}
	protected override void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	protected override void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	private void Reset_Data()
	{
		foreach(Item_Friend item in All_Request_list.Values)
		{
			DestroyObject(item.gameObject);
		}
		
		All_Request_list.Clear();
	}
	public override void Close()
	{
		base.Close();
		Friend_Count.text = "0/200";
		Reset_Data();
	}
	public override void Open(object param)
	{
		base.Open(param);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		// Zeroes the request counter, the same one Friend_Menu shows on its request badge, and
		// refreshes the new-info display.
		Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.REQUEST_FRIEND, 0);
		GameSceneController.Instance.Refresh_NewInfo();
		Load_Request_List();
	}
	#endregion
	
	#region Private_Method
	void Load_Request_List()
	{
		// Clearing first keeps the Add in FriendList_CallBack from hitting keys left by an earlier
		// load.
		Reset_Data();
		
		QPacket Packet = new QPacket("getFriendListPage", PACKET_TYPE.POST);
		Packet.Params.Add("type", "2");
		SingletoneMonobehaviour<TestServer>.Instance.Send(Packet, FriendList_CallBack, false);
	}
	private void FriendList_CallBack(object[] obj)
	{
		List<RFriendInfo> result = obj[0] as List<RFriendInfo>;
		for(int i = 0; i < result.Count; i++)
		{
			// The 2 matches the "type" value sent in Load_Request_List.
			Item_Friend item = Item_Friend.Create_Item(result[i], 2, Trans_FriendList, Vector3.zero, Vector3.one);
			item.Set_Event_CallBack(Click_Friend, null);
			item.Btn_AgreeEvent = Agree_Request;
			item.Btn_DenieEvent = Denie_Request;
			All_Request_list.Add(result[i].friend_idx, item);
		}
		Friend_Count.text = string.Format("{0}/{1}", result.Count, max_request);
	}
	void Agree_Request(BaseItemFrame frienditem)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		Agree_Friend((frienditem as Item_Friend).Get_Uid());
	}
	void Denie_Request(BaseItemFrame frienditem)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		// A single reject sends the uid as a one-item id list, sharing the reject-all path.
		Denial_Friend((frienditem as Item_Friend).Get_Uid().ToString());
	}
	public void Btn_All_Denial()
	{
		// An empty list shows a notice instead of the confirmation popup.
		if(All_Request_list.Count == 0)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_denial_friend));
			return;
		}
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.all_denial), All_Denial_CallBack);
	}
	public void Click_Friend(BaseItemFrame item_obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		ulong click_uid = (item_obj as Item_Friend).Get_Uid();
		
		QPacket packet = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);
		packet.Params.Add("findType", "2");
		packet.Params.Add("friendIdx", click_uid.ToString());
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, FriendInfo_CallBack, false);
	}
	void FriendInfo_CallBack(object[] obj)
	{
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_myprofile, obj[0]);
	}
	public void Agree_Friend(ulong frienduid)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		QPacket packet = new QPacket("acceptFriendPage", PACKET_TYPE.POST);
		packet.Params.Add("friendIdx", frienduid.ToString());
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Agree_CallBack, false);
	}
	public void Agree_CallBack(object[] obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.agree_friend_msg));
		// The reply's first element is the accepted uid; it must be a key of All_Request_list or
		// the indexer throws.
		ulong frienduid = (ulong)obj[0];
		DestroyObject(All_Request_list[frienduid].gameObject);
		All_Request_list.Remove(frienduid);
		Friend_Count.text = string.Format("{0}/{1}", All_Request_list.Count, max_request);
	}
	public void Denial_Friend(string ids)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		QPacket packet = new QPacket("rejectFriendPage", PACKET_TYPE.POST);
		packet.Params.Add("friend_idx_list", ids);
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Denial_CallBack, false);
	}
	public void Denial_CallBack(object[] obj)
	{
		List<ulong> denial_list = (List<ulong>)obj[0];
		for(int i = 0; i < denial_list.Count; i++)
		{
			DestroyObject(All_Request_list[denial_list[i]].gameObject);
			All_Request_list.Remove(denial_list[i]);
		}
		Friend_Count.text = string.Format("{0}/{1}", All_Request_list.Count, max_request);
		
		// Two or more rejected ids show the reject-all message; otherwise the single reject
		// message is shown.
		if(denial_list.Count > 1)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.all_friend_denie));
		}
		else
		{		
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.denial_friend_msg));
		}
	}
	public void All_Denial_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		if((bool)obj == false)
			return;
		
		// Builds a comma-separated id list: each pass appends "," and a uid, so uids 5 and 9 give
		// ",5,9", and Substring(1) drops the leading comma to give "5,9".
		string denial_ids = string.Empty;
		foreach(ulong uid in All_Request_list.Keys)
		{
			denial_ids = string.Format("{0},{1}", denial_ids, uid);
		}
		// On an empty list denial_ids stays empty and Substring(1) throws; Btn_All_Denial checks
		// for an empty list before opening this popup.
		denial_ids = denial_ids.Substring(1);
		Denial_Friend(denial_ids);
	}
	#endregion
}
