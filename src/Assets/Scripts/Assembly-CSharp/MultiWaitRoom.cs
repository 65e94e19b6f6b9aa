/*
 * The multiplayer waiting room with four user slots. Open builds the local player's RoomUserInfo
 * from the current party plus the helper ball. A host goes in slot 0 as owner; a joiner goes in
 * the slot InGameDataManager returns. Only the host sees the start and invite buttons. Server
 * notices for the user list or a single user update the shared room data and refresh the matching
 * slot. A load-start notice copies the quest into InGameDataManager and switches to battle behind
 * a loading popup. Close returns every slot to its search state.
 */
using UnityEngine;
using GAME_PACKET_DATA;
using GAME_COMMONHEADPACKET;
using UnityEngine.UI;

public class MultiWaitRoom : BaseUIFrame
{
    /// <summary>
    /// Slot array; every write below checks the index is 0 to 3, and the room owner is always
    /// placed in slot 0.
    /// </summary>
    [SerializeField]
    private Item_WaitUser[] _waitUser = new Item_WaitUser[4];

    [SerializeField]
    private Text    _bossName;

    [SerializeField]
    private GameObject  _inviteButton;
    [SerializeField]
    private GameObject  _startButton;

    private UiQuestInfo _questInfo;
    
    public void OnClickBackButton()
    {
        // Reactivates the lobby, then closes this frame.
        GameSceneController.Instance.ActiveLobby();
        GameSceneController.Instance.CloseUi(this);
    }

    public void OnClickInviteButton()
    {
        UIManager.Instance.OpenPopUp("prefab_ui_multi_MultiFriend");
    }

    public void OnClickStartButton()
    {
    }

	protected override void OnEnable() {
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	protected override void OnDisable() {
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}

	void OnRecvRoomUserInfoList(PACKET_BASE obj)
    {
        GAME_PACKET_NT_ROOM_USER_INFO_LIST packet = obj as GAME_PACKET_NT_ROOM_USER_INFO_LIST;

        if(packet == null)
        {
            return;
        }

        foreach(GAME_PACKET_DATA.RoomUserInfo info in packet.UserInfoList)
        {
            // The owner is stored as room owner and shown in slot 0; every other user gets the
            // slot UpdateRoomUserInfo returns.
            if(packet.RoomOwnerUid == info.UserIndex)
            {
                InGameDataManager.Instance.SetRoomOwner(info);
                _waitUser[0].SetData(info);
            }

            else
            {
                int index   = InGameDataManager.Instance.UpdateRoomUserInfo(info);

                // An index outside 0 to 3 still passes through UpdateRoomUserInfo but leaves every
                // slot unchanged.
                if(index >= 0 && index < 4)
                {
                    _waitUser[index].SetData(info);
                }
            }
        }
    }

    void OnRecvUserInfo(PACKET_BASE obj)
    {
        GAME_PACKET_NT_USER_INFO packet = obj as GAME_PACKET_NT_USER_INFO;

        if(packet == null)
        {
            return;
        }

        int index   = InGameDataManager.Instance.UpdateRoomUserInfo(packet.UserInfo);

        if(index >= 0 && index < 4)
        {
            _waitUser[index].SetData(packet.UserInfo);
        }
    }

    void OnRecvLoadStart(PACKET_BASE obj)
    {
    	// Reads type, stage, party index and helper from the info stored by Open, so Open must
    	// have run before this notice arrives.
    	InGameDataManager.Instance.QuestType = _questInfo.Type;
        InGameDataManager.Instance.isMulti = true;
        InGameDataManager.Instance.packet = obj;
        
        InGameDataManager.Instance.InitGameData(_questInfo.Type, _questInfo.StageId, _questInfo.PartyIndex, _questInfo.HelperBallInfo, null);
        
        // The switch to the battle scene runs as the callback handed to the loading popup.
        IndicatorManager.Instance.OpenLoadingPopUp(()=>{SceneControl.Instance.SceneState(GameState.STATE_BATTLE);});
    }

    public override void Open(object param)
    {
        base.Open(param);

        _questInfo  = param as UiQuestInfo;

        JJDebug.Log("Multi Game Info : " + _questInfo.Type + " / " + _questInfo.BossId + " / " + _questInfo.StageId + " / " + _questInfo.RoomUid);

        // Gathers the party's monsters for the slot display; uids without a monster record are
        // skipped, and the helper ball is appended last.
        System.Collections.Generic.List<MonsterInfo>    infos   = new System.Collections.Generic.List<MonsterInfo>();

        foreach(ulong uid in UserDataManager.PartyData.Get_Party_Slot(_questInfo.PartyIndex))
        {
            MonsterInfo info = UserDataManager.MonsterInfos.GetData(uid);

            if(info == null)
            {
                continue;
            }

            infos.Add(info);
        }

        infos.Add(new MonsterInfo(_questInfo.HelperBallInfo, MonsterInfo.TYPE.MY_BALL));

        RoomUserInfo       myInfo  = new RoomUserInfo();
        myInfo.UserIndex        = UserDataManager.UserIndex;
        myInfo.NickName         = UserDataManager.Name.Value;

        MonsterInfo info2    = UserDataManager.MonsterInfos.GetData(UserDataManager.PartyData.GetCurrentParty()[0]);                       // 하드코딩

        if(info2 != null)
        {
        	myInfo.TotalHp		= 0;
        }

        System.Collections.Generic.List<ulong> party = UserDataManager.PartyData.GetCurrentParty();

        // Each party member with a monster record fills BallInfos at its party position and adds
        // its hp to TotalHp; for example, hp 1200 and 800 give TotalHp 2000.
        for(int i = 0; i < party.Count; i++)
        {
            info2   = UserDataManager.MonsterInfos.GetData(party[i]);
            if(info2 != null)
            {
                myInfo.BallInfos[i] = new RoomUserBallInfo(party[i], info2.Ball_Data.ball_id , (short)info2.level.Value);

                myInfo.TotalHp	+= (int)info2.hp.Value;
            }
        }

        // Helper Set..First 헬퍼
        myInfo.BallInfos[3] = new RoomUserBallInfo(_questInfo.HelperBallInfo.ball_key, _questInfo.HelperBallInfo.ball_id , (short)_questInfo.HelperBallInfo.level);

        // A host is shown in slot 0 and registered as owner; a joiner is added through
        // UpdateRoomUserInfo and shown in the returned slot.
        if(_questInfo.IsHost)
        {
            _waitUser[0].SetData(UserDataManager.Name.Value, UserDataManager.Level.Value, infos.ToArray());
            InGameDataManager.Instance.SetRoomOwner(myInfo);
        }
        else
        {
            int index   = InGameDataManager.Instance.UpdateRoomUserInfo(myInfo);
            
            if(index >= 0 && index < 4)
            {
                _waitUser[index].SetData(UserDataManager.Name.Value, UserDataManager.Level.Value, infos.ToArray());
            }

            // Fills the slots before the joiner's own from room data already held; for example, a
            // returned index 2 refreshes slots 0 and 1.
            for(int i = 0; i < index; i++)
            {
                _waitUser[i].SetData(InGameDataManager.Instance.GetRoomUserInfo(i));
            }
        }

        // The invite button appears only for a host of a friend quest, and the start button for
        // any host.
        _inviteButton.SetActive(_questInfo.IsHost && _questInfo.Type == QuestType.Multi_Friend);
        _startButton.SetActive(_questInfo.IsHost);

        // The boss name label shows the stage's name, looked up by StageId.
        _bossName.text  = Singletone<LocaleDataManager>.Instance.GetFirstString(Constants.LOCALE_DATA.stage_name_locale, _questInfo.StageId);
    }

	public override object Push()
	{
		return _questInfo;
	}


	public override void Close ()
	{
        // Puts all four slots back to the search display before the base frame closes.
        for(int i = 0; i < 4; i++)
        {
            _waitUser[i].ActiveSearch();
        }

		base.Close ();
	}

	// Use this for initialization
	private void Start ()
	{
	}

	// Update is called once per frame
	private void Update ()
    {
    }
}
