/*
 * Shows the player's friends as a list of Item_Friend rows and handles viewing, gifting to and
 * removing them. Open posts getFriendListPage with type "3". The callback builds one row per
 * returned RFriendInfo under Trans_FriendList, keyed by friend_idx in All_Friend_list, and updates
 * the "count/max" label. Gift and delete actions record the chosen uid in click_friend_uid (0 for
 * gift-to-all) and open a yes/no popup; the popup's callback then sends the request with that
 * stored uid. Close destroys every row and clears the dictionary, so the next Open starts from an
 * empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ST.UI.ButtonBadge;

public class Friend_List : BaseUIFrame
{
	#region UI_Parameter
	[SerializeField] private Transform Trans_FriendList;
	[SerializeField] private Text Friend_Count;
	#endregion
	
	#region Private_Parameter
	/// <summary>
	/// Rows keyed by friend_idx; Add throws if a key already exists, so the rows must be cleared by
	/// Reset_Data before they are loaded again.
	/// </summary>
	Dictionary<ulong, Item_Friend> All_Friend_list = new Dictionary<ulong, Item_Friend>();
	/// <summary>
	/// Uid picked by the last gift or delete action; Btn_All_Present sets it to 0, which
	/// Present_Friend_CallBack treats as the gift-to-all case.
	/// </summary>
	ulong click_friend_uid;
	#endregion
	
	#region Public_Method
	public void OnClickBackButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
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
	public override void Close()
	{
		base.Close();
		Reset_Data();
	}
	public override void Open(object param)
	{
		base.Open(param);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		// Shows zero friends against the cap until FriendList_CallBack writes the real count.
		Friend_Count.text = string.Format("0/{0}", UserDataManager.user_max_count[MAX_COUNT.MAX_FRIEND]);
		Load_Friend_List();
	}
	#endregion
	
	#region Private_Method
	void Load_Friend_List()
	{
		QPacket Packet = new QPacket("getFriendListPage", PACKET_TYPE.POST);
		Packet.Params.Add("type", "3");
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(Packet, FriendList_CallBack, false);
	}
	void FriendList_CallBack(object[] obj)
	{
		List<RFriendInfo> result = obj[0] as List<RFriendInfo>;
		for(int i = 0; i < result.Count; i++)
		{
			// The 3 passed here is the same value sent as "type" in Load_Friend_List.
			Item_Friend item = Item_Friend.Create_Item(result[i], 3, Trans_FriendList, Vector3.zero, Vector3.one);
			item.Set_Event_CallBack(Click_Friend, null);
			item.Btn_DeleteEvent = Delete_Friend;
			item.Btn_PresentEvent = Present_Friend;
			
			All_Friend_list.Add(result[i].friend_idx, item);
		}
		Friend_Count.text = string.Format("{0}/{1}", result.Count, UserDataManager.user_max_count[MAX_COUNT.MAX_FRIEND]);
	}
	void Click_Friend(BaseItemFrame friend)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		ulong click_uid = (friend as Item_Friend).Get_Uid();
		
		QPacket packet = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);
		packet.Params.Add("findType", "2");
		packet.Params.Add("friendIdx", click_uid.ToString());
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, FriendInfo_CallBack, false);
	}
	void FriendInfo_CallBack(object[] obj)
	{
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_myprofile, obj[0]);
	}
	void Present_Friend(BaseItemFrame frienditem)
	{
		// The gift cost comes from the present config entry "sendGiftMonpinPoint" and is formatted
		// into the localized prompt.
		string Present_Monpin = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_PRESENT)["sendGiftMonpinPoint"].Value;
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.send_present_friend), Present_Monpin), SendPresent_CallBack);
		
		// SendPresent_CallBack reads this field when the user answers, so it must hold this row's
		// uid by then.
		click_friend_uid = (frienditem as Item_Friend).Get_Uid();
	}
	public void Btn_All_Present()
	{
		if(All_Friend_list.Count == 0)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_send_friend));
			return;
		}
		
		string Present_Monpin = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_PRESENT)["sendGiftMonpinPoint"].Value;
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.send_present_friend), Present_Monpin), SendPresent_CallBack);
		click_friend_uid = 0;
	}
	void SendPresent_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		// obj carries the popup answer as a boxed bool; on "no" the popup is closed and nothing is
		// sent.
		if((bool)obj == false)
			return;
		
		Send_Present(click_friend_uid);
	}
	void Send_Present(ulong uid)
	{
		QPacket packet = new QPacket("sendGiftPage", PACKET_TYPE.POST);
		packet.Params.Add("friend_idx", uid.ToString());
		
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Present_Friend_CallBack, false);
	}
	void Present_Friend_CallBack(object[] obj)
	{
		sendGiftPage result = obj[0] as sendGiftPage;
		// One confirm popup opens per entry in sendFriendList, e.g. a gift-to-all reply with three
		// entries opens three popups.
		for(int i = 0; i < result.sendFriendList.Count; i++)
		{
			if(click_friend_uid == 0)
			{
				SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.all_send_monpin));
			}
			else
			{
				SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.send_friend_present));
			}
		}
	}
	void Delete_Friend(BaseItemFrame frienditem)
	{
		click_friend_uid = (frienditem as Item_Friend).Get_Uid();
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.delete_friend_1), Delete_Friend_CallBack);
	}
	void Delete_Friend_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		if((bool)obj == false)
			return;
		
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		QPacket packet = new QPacket("rejectFriendPage", PACKET_TYPE.POST);
		packet.Params.Add("friend_idx_list", click_friend_uid.ToString());
		
		// Passing the method group picks the object[] overload of Delete_Friend_CallBack, the one
		// matching the callback type Send takes.
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Delete_Friend_CallBack, false);
	}
	void Delete_Friend_CallBack(object[] obj)
	{
		// Every returned id is looked up by indexer, so each must be a key of All_Friend_list or
		// KeyNotFoundException is thrown.
		List<ulong> denial_list = (List<ulong>)obj[0];
		for(int i = 0; i < denial_list.Count; i++)
		{
			DestroyObject(All_Friend_list[denial_list[i]].gameObject);
			All_Friend_list.Remove(denial_list[i]);
		}
		Friend_Count.text = string.Format("{0}/{1}", All_Friend_list.Count, UserDataManager.user_max_count[MAX_COUNT.MAX_FRIEND]);
		
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.notice), Util.Dial_Locale(LOCALE_INDEX.delete_friend_2));
	}
	/// <summary>
	/// Destroys each row's GameObject and then empties the dictionary; called from Close.
	/// </summary>
	void Reset_Data()
	{
		foreach(Item_Friend item in All_Friend_list.Values)
		{
			DestroyObject(item.gameObject);
		}
		
		All_Friend_list.Clear();
	}
	#endregion
}
