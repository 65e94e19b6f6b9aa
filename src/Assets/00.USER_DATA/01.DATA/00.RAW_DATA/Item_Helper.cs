/*
 * Shows one helper candidate from an RFriendInfo, with values derived through a MonsterInfo built
 * from that friend: nickname, rank, attack, the leader icon, skill icons, reward points and
 * leader-skill name. The reward points are read from game config and depend on whether the player
 * is a friend. A cooldown label counts down through the Start_Timer coroutine until TimeManager
 * reports the delay has passed. SetEnable toggles the row's Button, and Get_Uid and GetFriendInfo
 * expose the stored friend.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Item_Helper : BaseItemFrame 
{
	/// <summary>
	/// Locale keys for the leader-skill header and for the fallback shown when the leader skill is
	/// missing or unnamed.
	/// </summary>
	const string LB_LEADER_SKILL_TITLE	= "lb_leaderskill_title";
	const string LB_NO_SKILL_TITLE		= "lb_No_Bonus";	

	[SerializeField]
	private Transform Friend_Leader;
	[SerializeField]
	private Transform Friend_Skill_1;
	[SerializeField]
	private Transform Friend_Skill_2;
	[SerializeField]
	private Text Friend_ID;
	[SerializeField]
	private Text Friend_Attack;
	[SerializeField]
	private Text Friend_Level;
	[SerializeField]
	private Text Friend_Cool_Time;
	[SerializeField]
	private Text Friend_Point;
	[SerializeField]
	private Text Friend_LeaderSkill;
	[SerializeField]
	private Image Friend_Icon;

	[SerializeField]
	private Text LeaderBonusTag;


	/// <summary>
	/// Set by Set_Data; the getters and the timer coroutine read it.
	/// </summary>
	private RFriendInfo friendinfo;

	public RFriendInfo GetFriendInfo()
	{
		return friendinfo;
	}

	/// <summary>
	/// Expects a Button component on the same GameObject.
	/// </summary>
	public void SetEnable(bool iIs)
	{
		Button tBtn = GetComponent<Button>();
		tBtn.interactable = iIs;
	}

	void Awake()
	{
		base.Awake();

		// Registers the default click and press handlers as soon as the object wakes.
		Set_Event_CallBack( Default_ClickEvent, Default_PressEvent);
	}

	public override void Set_Data (object[] item_data) 
	{
		friendinfo = (RFriendInfo)item_data [0];

		Friend_ID.text 		= friendinfo.nick_name;
		Friend_Level.text 	= string.Format("Rank. {0}", friendinfo.user_level.ToString ());

		MonsterInfo _ball = new MonsterInfo(friendinfo);

		Friend_Attack.text	= _ball.att.Value.ToString();

		Item_Character tmp_item = Item_Character.Create_Item	(
			_ball,
			ITEM_CHARACTER_TYPE.FRIEND_BALL, 
			this.Friend_Leader,
			Vector3.zero, 
			Vector3.one
			);

		// The active skill is shown at the friend's skill_level, while the passive skill below is
		// fixed at level 1.
		Item_Skill.Create_Item	(
			_ball.Ball_Data.active_skill_id, 
			friendinfo.skill_level, 
			this.Friend_Skill_1,
			Vector3.zero, 
			Vector3.one
			);
		// Uses the friend_monpin config key when is_friend is true and not_friend_monpin
		// otherwise; both are strings in CONFIG_INGAME parsed with int.Parse.
		int point = friendinfo.is_friend ? int.Parse ((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData (CONFIG_TYPE.CONFIG_INGAME) ["friend_monpin"]) : int.Parse ((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData (CONFIG_TYPE.CONFIG_INGAME) ["not_friend_monpin"]);
		Friend_Point.text = point.ToString ();

		// A passive_skill_id of 0 leaves the second skill slot empty.
		if ( _ball.Ball_Data.passive_skill_id != 0 ) {
			Item_Skill.Create_Item	(
				_ball.Ball_Data.passive_skill_id, 
				1, 
				this.Friend_Skill_2, 
				Vector3.zero, 
				Vector3.one
				);
		}

        // While the helper delay is still running, the remaining time is shown and the coroutine
        // is started by name to keep it updated; otherwise the label reads "00:00".
        if (SingletoneMonobehaviour<TimeManager>.Instance.Check_Delay(friendinfo.helper_time))
        {
            Friend_Cool_Time.text = SingletoneMonobehaviour<TimeManager>.Instance.Str_Delay_Time(friendinfo.helper_time);
            StartCoroutine("Start_Timer");
        }
        else
            Friend_Cool_Time.text = "00:00";
		
		// The friend icon is shown only when friend_idx is found in the user's own friend list.
		Friend_Icon.enabled = !(UserDataManager.FriendInfos.GetData (friendinfo.friend_idx) == null);

		//	리더 스킬
		LeaderBonusTag.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_LEADER_SKILL_TITLE);
		if (_ball != null) 
		{
			int pass_core_idx = _ball.Ball_Data.leader_pass_skill_id;

			Skill_Info sinfo = Util.Get_Skill_Info(pass_core_idx, friendinfo.skill_level);
			if ( sinfo == null )
			{
				Friend_LeaderSkill.text = Singletone <LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
			}
			else
			{
				Friend_LeaderSkill.text = sinfo.Skill_Name;
				// A skill with an empty name also falls back to the no-bonus text.
				if (Friend_LeaderSkill.text == string.Empty)
				{
					Friend_LeaderSkill.text = Singletone <LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes once per second and writes "00:00" once the delay has passed.
	/// </summary>
	private IEnumerator Start_Timer () {
        while (SingletoneMonobehaviour<TimeManager>.Instance.Check_Delay(friendinfo.helper_time))
        {
            Friend_Cool_Time.text = SingletoneMonobehaviour<TimeManager>.Instance.Str_Delay_Time(friendinfo.helper_time);
            yield return new WaitForSeconds(1f);
        }

        Friend_Cool_Time.text = "00:00";
    }
    static public Item_Helper Create_Item(RFriendInfo info, Transform parent, Vector3 position, Vector3 scale)
    {
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_quest_helper", false) as GameObject;

        Item_Helper _item = _tmp.GetComponent<Item_Helper>();

		// For example, friend_idx 42 gives "prefab_ui_item_quest_helper_0042".
		_item.name = string.Format("prefab_ui_item_quest_helper_{0:0000}", info.friend_idx);

        _item.Set_Data(new object[] { info });

        Util.LinkTransform(parent, _item.transform);
        _tmp.transform.localScale = scale;
        _tmp.transform.localPosition = position;

		return _item;
    }

	public ulong Get_Uid()
	{
		return friendinfo.friend_idx;
	}
}
