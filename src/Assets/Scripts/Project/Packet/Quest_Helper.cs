/*
 * Shows the helper selection screen for a quest. Open takes a UiQuestInfo, resolves its stage and
 * zone, fills the stage panel and title, and requests a friend list from the server. The callback
 * creates one item per friend that has a ball. Clicking an item stores that helper's uid in the
 * quest info, then either passes the helper to the tutorial or moves to party selection with the
 * same quest info. Close destroys the created items.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quest_Helper : BaseUIFrame
{
	/// <summary>
	/// Locale key used to look up the title text.
	/// </summary>
	const string LB_HELPER_TITLE = "lb_helper";

    [SerializeField]
    private UnityEngine.UI.Image Stage_Image;
    [SerializeField]
    private Transform Trans_FriendList;
	[SerializeField]
	Item_Stage_Info _stageInfo;
	[SerializeField]
	UnityEngine.UI.Text TitleText;

	[SerializeField]
	private UnityEngine.UI.ScrollRect _scrollRect;

    /// <summary>
    /// Shared by Open, the click handler and Push. Open writes zoneid into it, so later states
    /// receive the resolved zone.
    /// </summary>
    UiQuestInfo _questInfo;
    public UnityEngine.UI.Button BackButton;

    public void SetBackButton(bool iIs)
    {
        BackButton.interactable = iIs;
    }

    public Transform GetFriendListParent()
    {
        return Trans_FriendList;
    }

    public UnityEngine.UI.ScrollRect GetScrollRect()
    {
        return _scrollRect;
    }

    public void OnClickBackButton()
    {
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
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

    public override void Close()
    {
        base.Close();
		Reset_Data();
    }

	void Reset_Data()
	{
		int count = Trans_FriendList.childCount;

		// Destroys every friend item, iterating from the last child down to index 0.
		for (int i = count - 1; i >= 0 ; i--)
		{
			DestroyObject(Trans_FriendList.GetChild(i).gameObject);
		}
	}


	public override void Open(object param)
	{
		base.Open(param);

		_questInfo = param as UiQuestInfo;
		// The parameter must be a UiQuestInfo; otherwise `as` yields null and reading StageId
		// throws.
		static_stage_item currentstage = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(_questInfo.StageId);

		_questInfo.zoneid = currentstage.zone_id;
		string img_name = Singletone<DataTableManager>.Instance.zone_table_DataTable.GetData(_questInfo.zoneid).helper;



		// The stage info panel is optional and is filled only when assigned.
		if (_stageInfo != null)
		{
			_stageInfo.SetStageData(_questInfo.zoneid, _questInfo.StageId, currentstage.difficulty_id);
		}

		TitleText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_HELPER_TITLE);

		QPacket getfriend = new QPacket("getFriendListPage", PACKET_TYPE.POST);
		getfriend.Params.Add("type", "4");
		SingletoneMonobehaviour<TestServer>.Instance.Send(getfriend, GetFriend_CallBack);
	}


	public void GetFriend_CallBack(object[] obj)
	{
		// With a null reply or a non-list payload, no items are built and the tutorial check below
		// is skipped.
		if (obj == null)
			return;

		var list = obj[0] as List<RFriendInfo>;
		if (list == null) return;

		for (int i = 0; i < list.Count; ++i)
		{
			// Friends without a ball (ball_id 0) are not listed.
			if (list[i].ball_id == 0)
				continue;

			Item_Helper helper = Item_Helper.Create_Item(list[i], Trans_FriendList, Vector3.zero, Vector3.one);
			helper.Set_Event_CallBack(Helper_Click_CallBack);

			// 튜토리얼 중이라면
			if (TutorialManager.Instance.IsEnabled() && i != 0)
			{
				helper.SetEnable(false);
			}
		}

		// If either helper-selection tutorial phase is unfinished, the home scene is set to lobby
		// and the tutorial is booted.
		if (!TutorialManager.Instance.IsFinish(TutorialPhase.STAGE_4_HELPER_SELECT) ||
			!TutorialManager.Instance.IsFinish(TutorialPhase.STAGE_5_HELPER_SELECT))
		{
			SceneControl.Instance.SetHomeSceneState(SCENE_STATE.LOBBY);
			TutorialManager.Instance.BootTutorial();
		}
	}


	public void Helper_Click_CallBack(BaseItemFrame Helper)
	{
		Item_Helper helper = (Item_Helper)Helper;

		if (_questInfo != null)
			_questInfo.HelperUid = helper.Get_Uid();

		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		// During a booted tutorial, dummy ball data is built from the friend's info and registered
		// under the chosen helper uid instead of changing state.
		if (TutorialManager.Instance.IsBoot())
		{
			RBallInfo friendData = TutorialManager.Instance.CreateFriendBallDummyData(helper.GetFriendInfo());
			TutorialManager.Instance.SetHelper(_questInfo.HelperUid, friendData);
			TutorialManager.Instance.FeedbackFromMenu();
		}
		else
		{
			GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, _questInfo);
		}
	}

	public void OnClickGiftButton()
	{
		// 튜토리얼중 선물을 눌러 보상을 받게되서 튜토리얼을 중간에 포기하는 경우
		if (Singletone<UserDataManager>.Instance.IsTutorialDone() == false)
		{
			return;
		}

		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_mailbox);
	}

	public override object Push()
	{
		return _questInfo;
	}
}
