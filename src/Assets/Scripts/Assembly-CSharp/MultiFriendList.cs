/*
 * A popup that requests the player's friend list from the server when opened and builds one row
 * per friend under Trans_FriendList. Close releases those rows again. Clicking a row has two
 * outcomes. If the friend index already has a room user entry, a confirm dialog opens. Otherwise,
 * for a friend in state 4, a push carrying the player's name is sent, and any reply closes the
 * popup. The device back button closes the popup while it is enabled.
 */
using UnityEngine;
using GAME_PACKET_DATA;

public class MultiFriendList : BasePopUpFrame {
	
	[SerializeField]
	Transform Trans_FriendList;

	public void OnClickBackButton()
	{
		UIManager.Instance.ClosePopUp(PopupId);
	}
	
	protected override void OnEnable() {
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	protected override void OnDisable() {
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	
	public override void Close ()
	{
		base.Close ();

		Reset_Data();
	}

	void Reset_Data()
	{
		int count = Trans_FriendList.childCount;
		
		// Walks the children from the last one down, so the loop still visits every child if
		// Release detaches each one at once.
		for(int i = count - 1; i >=0; i--)
		{
			ResourceManager.Instance.Release (Trans_FriendList.GetChild (i).gameObject);
		}
	}

	public override void Open(int popupId, System.Action<int, object> onselectEvent)
	{
		base.Open(popupId, onselectEvent);
		
		QPacket qp = new QPacket("getFriendListPage2", PACKET_TYPE.POST);
		// Rows are built later in getFriendListPage2_callBack; rows from an earlier open are
		// removed only by Close.
		TestServer.Instance.Send(qp, getFriendListPage2_callBack, false);

	}

	void getFriendListPage2_callBack(object[] obj)
	{
		// The parsed reply is expected as the first element of the callback array.
		getFriendListPage2 result = (getFriendListPage2)obj[0];

		Debug.Log (result.retcode);

		foreach(RFriendInfo2 data in result.friendList)
		{
			MultiFriendListItem item = MultiFriendListItem.Create(Trans_FriendList);
			item.Set_Data(new object[] { data });
			item.OnClickEvent = OnClickItem;
		}

	}

	void OnClickItem(RFriendInfo2 info)
	{
		RoomUserInfo uinfo = InGameDataManager.Instance.GetRoomUserInfo(info.friend_idx);

		// A non-null room user entry for this friend index shows the dialog instead of sending an
		// invite.
		if (uinfo != null)
		{
			UIManager.Instance.OpenConfirmPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.dial_title_locale, 24), Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.dial_locale, 130));
		}

		else
		{
			ushort port = ushort.Parse(info.server_port);

			// Only state 4 sends the push; for any other state the click does nothing further.
			if (info.state == 4)
			{
				QPacket qp2 = new QPacket("sendPushPage", PACKET_TYPE.POST);

				qp2.Params.Add ("message", UserDataManager.Name.Value);
				qp2.Params.Add ("send_user_id", info.friend_idx.ToString());

				TestServer.Instance.Send(qp2, ReceiveSendPush, false);
			}
		}
	}

	void ReceiveSendPush(object[] obj)
	{
		// The reply's content is not checked; any reply closes the popup.
		OnClickBackButton();
	}
}
