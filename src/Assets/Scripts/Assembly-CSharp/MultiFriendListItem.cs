/*
 * One row of the friend list. Set_Data fills the leader ball thumbnail, nickname, level and online
 * label from an RFriendInfo2. The invite button reports that same record through OnClickEvent.
 * Create instantiates the row prefab under a given parent; the owner assigns OnClickEvent after
 * Set_Data.
 */
using UnityEngine;

using GAME_PACKET_DATA;
using UnityEngine.UI;

public class MultiFriendListItem : BaseItemFrame {

	[SerializeField]
	private Image	LeaderBallImage;
	
	[SerializeField]
	private Text	Nickname;

	[SerializeField]
	private Text	Level;

	[SerializeField]
	private Text	Condition;

	public System.Action<RFriendInfo2> OnClickEvent;

	private RFriendInfo2 _data;

	public override void Set_Data (object[] item_data)
	{
		_data	= item_data[0] as RFriendInfo2;
		
		// A null or non-RFriendInfo2 first element leaves the labels as they were, and a later
		// invite click then reports null.
		if(_data == null)
		{
			return;
		}

		Constants.static_ball_item ball_data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(_data.ball_id);

		LeaderBallImage.sprite	= Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(Constants.IMG_PATH_TYPE.BALL_THUMBNAIL), ball_data.resource_name));
		Nickname.text			= _data.nick_name;
		// Only state 1 counts as online; every other state value shows Off Line.
		Condition.text			= _data.state == 1 ?"On Line" : "Off Line";
		Level.text				= string.Format("LV.{0}", _data.user_level);
	}

	public void OnClickInvite()
	{
		if(OnClickEvent != null)
		{
			OnClickEvent(_data);
		}
	}

	public static MultiFriendListItem Create(Transform parent)
	{
		GameObject obj = ResourceManager.Instance.Prefab_Create("prefab_ui_multi_multifriend_list", false) as GameObject;

		MultiFriendListItem cs = obj.GetComponent <MultiFriendListItem> ();

		Util.LinkTransform (parent, cs.transform);

		return cs;
	}

}
