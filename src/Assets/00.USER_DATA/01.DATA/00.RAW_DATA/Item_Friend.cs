/*
 * A friend-list row in the UI. Set_Data takes an RFriendInfo and a type code, shows or hides the
 * agree, deny and delete buttons, and fills in the nickname and rank. When the friend has a leader
 * ball, it also builds the character icon, two skill icons and the leader skill name. Tapping the
 * leader icon sends a getFriendInfoPage request, and the callback opens a status popup for the
 * leader ball found in the reply. The Btn_ methods pass taps on to delegates set by the owner, and
 * the two static Create_Item overloads build, fill and parent a row.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Item_Friend : BaseItemFrame
{
    [SerializeField]
    private Transform Friend_Leader;
    [SerializeField]
    private Transform Friend_Skill_1;
    [SerializeField]
    private Transform Friend_Skill_2;
    [SerializeField]
    private Text Friend_Nickname;
    [SerializeField]
    private Text FriendSkillTitle;
    [SerializeField]
    private Text FriendSkillText;
    [SerializeField]
    private Text Friend_Level;

    [SerializeField]
    private GameObject Friend_Agree;
    [SerializeField]
    private GameObject Friend_Denie; 
    [SerializeField]
    private GameObject Friend_Delete; 

	private RFriendInfo friendinfo;
    private MonsterInfo Leaderinfo;

	public Item_Event Btn_AgreeEvent;
	public Item_Event Btn_DenieEvent;
	public Item_Event Btn_DeleteEvent;
	public Item_Event Btn_PresentEvent;

    /// <summary>
    /// Type code from Set_Data: 1 shows agree only, 2 shows agree and deny, 3 shows delete only,
    /// and 4 hides all three; any other value leaves the buttons as the prefab had them.
    /// </summary>
    private int Friend_Type = 0;

    protected override void Awake()
    {
        base.Awake();
        str_prefab_name = "prefab_ui_item_FriendListItem";
    }


    /// <summary>
    /// item_data[0] must be an RFriendInfo and item_data[1] must convert to an int, or the cast or
    /// Convert throws.
    /// </summary>
    public override void Set_Data(object[] item_data)
    {
        friendinfo = (RFriendInfo)item_data[0];
        Friend_Type = Convert. ToInt32(item_data[1]);

        switch (Friend_Type)
        {
            case 1:
                Friend_Agree.SetActive(true);
                Friend_Denie.SetActive(false);
                Friend_Delete.SetActive(false);
                break;
            case 2:
                Friend_Agree.SetActive(true);
                Friend_Denie.SetActive(true);
                Friend_Delete.SetActive(false);
                break;
            case 3:
                Friend_Agree.SetActive(false);
                Friend_Denie.SetActive(false);
                Friend_Delete.SetActive(true);
                break;
            case 4:
                Friend_Agree.SetActive(false);
                Friend_Denie.SetActive(false);
                Friend_Delete.SetActive(false);
                break;
        }

        Friend_Nickname.text = friendinfo.nick_name;
        Friend_Level.text = string.Format("Rank.{0}", friendinfo.user_level.ToString());

		// A ball_id of 0 means no leader ball, so the icons, Leaderinfo and both skill texts keep
		// whatever they held before.
		if (friendinfo.ball_id != 0)
		{
			MonsterInfo tmp_monster = new MonsterInfo(friendinfo);

			if (tmp_monster != null)
			{
				Item_Character icon = Item_Character.Create_Item(tmp_monster, ITEM_CHARACTER_TYPE.FRIEND_BALL, this.Friend_Leader, Vector3.zero, Vector3.one);
                icon.Set_Event_CallBack(null, View_FriendLeader_Info);
                // The popup opened from the icon does not use Leaderinfo; it uses the ball data
                // fetched by View_FriendLeader_Info.
                this.Leaderinfo = tmp_monster;


                Item_Skill.Create_Item	(
					tmp_monster.Ball_Data.active_skill_id, 
					1, 
					this.Friend_Skill_1,
					Vector3.zero, 
					Vector3.one
					);
						
				Item_Skill.Create_Item	(
					tmp_monster.Ball_Data.passive_skill_id, 
					1, 
					this.Friend_Skill_2, 
					Vector3.zero, 
					Vector3.one
					);

                Int32 pass_core_idx = 0;
                Int32 level_idx = 1;
					
				//	리더 스킬
				pass_core_idx = tmp_monster.Ball_Data.leader_pass_skill_id;
						
				level_idx = tmp_monster.skill_level.Value;

                // Get_Skill_Info may return null for this id and level, and then the locale
                // placeholder for an empty skill is shown instead of a name.
                Skill_Info sinfo = Util.Get_Skill_Info(pass_core_idx, level_idx);
                FriendSkillTitle.text = Singletone <LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_leaderskill_title");
                if (sinfo != null)
                {
                    FriendSkillText.text = sinfo.Skill_Name;
                }
                else
                {
                    FriendSkillText.text = Util.Dial_Locale(LOCALE_INDEX.empty_skill);
                }
			}	
		}
    }
    void View_FriendLeader_Info(BaseItemFrame item)
    {
        QPacket packet = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);
        packet.Params.Add("findType", "2");
        // The friend is identified by friend_idx from the RFriendInfo last passed to Set_Data.
        packet.Params.Add("friendIdx", friendinfo.friend_idx.ToString());
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet
            , View_FriendLeader_Info_CallBack, false);
    }
    void View_FriendLeader_Info_CallBack(object[] obj)
    {
        // The reply is expected in obj[0] as a getFriendInfoPage.
        getFriendInfoPage tmp_page = obj[0] as getFriendInfoPage;

        // If no ball_key matches leader_ball_key, monsterinfo stays null and the popup still opens
        // with null.
        MonsterInfo monsterinfo = null;
        for (int i = 0; i < tmp_page.ball_list.Count; ++i)
        {
            if (tmp_page.ball_list[i].ball_key == tmp_page.leader_ball_key)
            {
                monsterinfo = new MonsterInfo(tmp_page.ball_list[i], MonsterInfo.TYPE.FRIEND_BALL);
                break;
            }
        }
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_ballstatus", 
            new object[] { monsterinfo, ITEM_CHARACTER_TYPE.FRIEND_BALL }, OnClickConfirm);
    }


	/// <summary>
	/// Each Btn_ handler calls its delegate only when one is assigned, so a button with no listener
	/// does nothing.
	/// </summary>
	public void Btn_Agree()
	{
		if ( Btn_AgreeEvent != null )
			Btn_AgreeEvent(this);
	}
	public void Btn_Denie()
	{
		if ( Btn_DenieEvent != null )
			Btn_DenieEvent(this);
	}
	public void Btn_Delete()
	{
		if ( Btn_DeleteEvent != null )
			Btn_DeleteEvent(this);
	}
	public void Btn_Present()
	{
		if ( Btn_PresentEvent != null )
			Btn_PresentEvent(this);
	}

    /// <summary>
    /// Closes the popup by the id UIManager passes back and ignores the value.
    /// </summary>
    private void OnClickConfirm(int popupId, System.Object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

	public ulong Get_Uid()
	{
		return friendinfo.friend_idx;
	}

	public RFriendInfo Get_FriendInfo()
	{
		return friendinfo;
	}

	/// <summary>
	/// Returns null without building anything when UId is 0. Only id, nickname and level are copied
	/// into a new RFriendInfo, and type 3 forces the delete-only layout.
	/// </summary>
	static public Item_Friend Create_Item(FriendInfo info, Transform parent, Vector3 position, Vector3 scale)
	{
		if (info.UId == 0) 
			return null;
		
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_FriendListItem", false) as GameObject;

		Item_Friend _item = _tmp.GetComponent<Item_Friend>();
		
		// The name is zero-padded to at least four digits, so UId 42 gives "friend_0042".
		_item.name = string.Format("friend_{0:0000}", info.UId);

        _item.Set_Data(new object[] { new RFriendInfo { friend_idx = info.UId, nick_name = info.UserName, user_level = info.UserLevel.Value }, 3 });
		
		Util.LinkTransform(parent, _item.transform);
		// Scale and position are set after linking, so they are local to the new parent.
		_tmp.transform.localScale = scale;
		_tmp.transform.localPosition = position;

		return _item;
	}

    /// <summary>
    /// Works like the FriendInfo overload, but it passes on the caller's RFriendInfo and type code
    /// unchanged.
    /// </summary>
    static public Item_Friend Create_Item(RFriendInfo info, int type, Transform parent, Vector3 position, Vector3 scale)
	{
		if (info.friend_idx == 0) 
			return null;

		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_FriendListItem", false) as GameObject;

		Item_Friend _item = _tmp.GetComponent<Item_Friend>();

		_item.name = string.Format("friend_{0:0000}", info.friend_idx);

		_item.Set_Data(new object[] {info, type});
		
		Util.LinkTransform(parent, _item.transform);
		_tmp.transform.localScale = scale;
		_tmp.transform.localPosition = position;

		return _item;
	}

}
