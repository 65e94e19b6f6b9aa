/*
 * Prepares the battle-preparation screen for a quest. Open reads a UiQuestInfo, fills in the stage
 * name, stage info and zone image, and builds three swipeable party decks under Position_Drag.
 * Before the tutorial is done, the decks come from TutorialManager dummy slots with the quest's
 * helper ball. Afterwards, Open asks the server for the helper friend's balls, and Friend_CallBack
 * builds the decks from the saved party slots with the friend's leader ball as support.
 * _questInfo.PartyIndex is one-based and follows the visible deck, while Party_Deck is zero-based,
 * so lookups subtract one. Btn_Start posts the chosen helper, then either requests a stage start
 * or hands off to the multiplayer quest UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Quest_Select_Party : BaseUIFrame
{
    /// <summary>
    /// Locale key looked up in ui_locale for the screen title on every Open.
    /// </summary>
    private const string LB_BattlePrep_TITLE = "lb_Battle_Prep";

    [SerializeField]
    private Drag_Module Position_Drag;

    [SerializeField]
    private Text Zone_Name;

    [SerializeField]
    private Text Stage_Name;

    [SerializeField]
    private Image Stage_Image;

    [SerializeField]
    private Item_Stage_Info StageInfo;

    [SerializeField]
    private Text Title;

    [SerializeField]
    private Transform StartButtonImage;

    [SerializeField]
    private List_ScrollNDrag _scroll;

    /// <summary>
    /// The quest passed to Open, or null when Open received something else. Push hands it back out,
    /// and its PartyIndex is rewritten as the player swipes between decks.
    /// </summary>
    private UiQuestInfo _questInfo;
   
    /// <summary>
    /// One deck per party slot, with index 0 holding party 1. It is cleared and rebuilt by
    /// Friend_CallBack or by the tutorial branch of Open.
    /// </summary>
    private List<Item_Party_Deck> Party_Deck = new List<Item_Party_Deck>();

    /// <summary>
    /// Number of decks built. Both build loops read three ids from each slot, so every slot list
    /// needs at least three entries.
    /// </summary>
    private int Max_Slot_Index = 3;

    /// <summary>
    /// Support ball from the helper friend, set in Friend_CallBack. The tutorial path does not set
    /// it and uses the quest's HelperBallInfo instead.
    /// </summary>
    private RBallInfo FriendLeader;

    /// <summary>
    /// Set once a multiplayer hand-off has begun, so further start taps don't switch UI state
    /// again. Open and Close clear it.
    /// </summary>
    private bool _isRequestRoomInfo;

    public Button BackButtton;

    /// <summary>
    /// Open passes false during the tutorial so the player cannot leave the screen.
    /// </summary>
    public void SetBackButton(bool iIs)
    {
        BackButtton.interactable = iIs;
    }

    public Transform GetStartButtonTransform()
    {
        return this.StartButtonImage;
    }

    public List_ScrollNDrag GetScroll()
    {
        return _scroll;
    }

    public void OnClickBackButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);

        GameSceneController.Instance.CloseUi(this);
    }

    /// <summary>
    /// While the frame is enabled, the device back key uses the same handler as the on-screen
    /// button. OnDisable removes it so a hidden frame doesn't close itself.
    /// </summary>
    protected override void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected override void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }

    /// <summary>
    /// Clears the hand-off flag and the drag pages so the next Open starts without leftover decks.
    /// </summary>
    public override void Close()
    {
        _isRequestRoomInfo = false;

		base.Close ();

        this.Reset_Data();
	}

    public override object Push()
    {
        return _questInfo;
    }

    private void Reset_Data()
    {
        Position_Drag.Clear();
    }

    public override void Open(object param)
    {
        // Cleared first so that a newly opened quest can start a multiplayer hand-off.
        _isRequestRoomInfo = false;

        base.Open(param);

        // A param that isn't a UiQuestInfo gives null and takes the else branch, which blanks the
        // names.
        _questInfo = param as UiQuestInfo;

        if (_questInfo != null)
        {
            if (!Singletone<UserDataManager>.Instance.IsTutorialDone())
            {
                this.SetBackButton(false);

                // Each entry of slotData is one party's list of ball ids. Its first three become
                // the battle slots, and entry 0 also supplies the leader skill.
                var slotData = SingletoneMonobehaviour<TutorialManager>.Instance.CreateDummyPartySlots();
 
                this.Party_Deck.Clear();

                for (var i = 0; i < this.Max_Slot_Index; ++i)
                {
                    var char_slot = slotData[i];
                    var friend_ball = _questInfo.HelperBallInfo;
					
                    var slot = Item_Party_Deck.Create_Quest_Item(
                        4,
                        this.Position_Drag.transform,
                        Vector3.zero,
                        Vector3.one);

                    slot.In_Regist(Slot_Index.Char_Battle_One, char_slot[0], false);
                    slot.In_Regist(Slot_Index.Char_Battle_Two, char_slot[1], false);
                    slot.In_Regist(Slot_Index.Char_Battle_Three, char_slot[2], false);
                    slot.In_Regist(Slot_Index.Char_Battle_Support, friend_ball);
                    Party_Deck.Add(slot);

                    var party_slot = slot.transform.GetComponent<Item_QuestParty>();

                    //스킬 보여주기
                    party_slot.SetLeaderSkill(char_slot[0]);
                    party_slot.SetHelperSkill(friend_ball);
                }

                this.Position_Drag.Initialize();
            }
            else
            {
                // Outside the tutorial, the decks are built later, when the friend info reply
                // reaches Friend_CallBack.
                this.Get_FreindInfo();
            }

            var stageData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(_questInfo.StageId);

            if (this.StageInfo != null)
            {
                StageInfo.SetStageData(stageData.zone_id, stageData.stage_id, stageData.difficulty_id);
            }
            this.Stage_Name.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.stage_name_locale, _questInfo.StageId);

            // The zone's start field is an image id. It is formatted into the zone image path and
            // loaded as the background sprite.
            string img_id = Singletone<DataTableManager>.Instance.zone_table_DataTable.GetData(_questInfo.zoneid).start;

            this.Stage_Image.sprite = Util.LoadTextureToSprite( string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ZONE), img_id) );
        }
        else
        {
            this.Zone_Name.text = string.Empty;
            this.Stage_Name.text = string.Empty;
        }

        this.Title.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_BattlePrep_TITLE);
        // Set_Page turns the one-based CurrentPartyIndex into a zero-based page; for example,
        // party 2 shows page 1.
        Position_Drag.Initialize();
        Position_Drag.Set_Page(UserDataManager.PartyData.CurrentPartyIndex - 1);
    }

    private void Get_FreindInfo()
    {
        // Asks the server, with findType 2 and the helper's uid, for that friend's page; the reply
        // arrives in Friend_CallBack.
        QPacket param = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);

        param.Params.Add("findType", "2");
        param.Params.Add("friendIdx", _questInfo.HelperUid.ToString());

        SingletoneMonobehaviour<TestServer>.Instance.Send(param, Friend_CallBack, false);
    }

    /// <summary>
    /// Picks the friend's leader by matching ball_key against leader_ball_key; if nothing matches,
    /// FriendLeader keeps its earlier value. It then builds the decks, hooks scroll ends and
    /// scrolls to the saved party, in that order because Move_Slot needs the pages Create_Deck_Slot
    /// made.
    /// </summary>
    private void Friend_CallBack(object[] obj)
    {
        getFriendInfoPage packet = obj[0] as getFriendInfoPage;

        for (int i = 0; i < packet.ball_list.Count; i++)
        {
            if (packet.ball_list[i].ball_key == packet.leader_ball_key)
            {
                FriendLeader = packet.ball_list[i];
                break;
            }   
        }

        Create_Deck_Slot();
        Set_CallBack();
        Move_Slot();
    }

    /// <summary>
    /// Steps right once for each party before the current one. For example, CurrentPartyIndex 3
    /// gives two moves to reach the third deck, and that one-based index is then recorded on the
    /// quest.
    /// </summary>
    private void Move_Slot()
    {
        for (int i = 0; i < UserDataManager.PartyData.CurrentPartyIndex - 1; i++)
        {
            Position_Drag.Move_Right();
        }

        _questInfo.PartyIndex = UserDataManager.PartyData.CurrentPartyIndex;
    }

    /// <summary>
    /// Keeps _questInfo.PartyIndex in step with the deck the player swipes to.
    /// </summary>
    private void Set_CallBack()
    {
        Position_Drag.End_Scroll += Deck_Scroll_End;
    }

    /// <summary>
    /// Reads saved parties 1 to 3, which are one-based unlike the list being filled. Every deck
    /// gets the same support ball, FriendLeader.
    /// </summary>
    private void Create_Deck_Slot()
    {
        Party_Deck.Clear();

        for (int i = 1; i <= Max_Slot_Index; i++)
        {
            List<ulong> char_slot = UserDataManager.PartyData.Get_Party_Slot(i);
            Item_Party_Deck slot = Item_Party_Deck.Create_Quest_Item(4, Position_Drag.transform, Vector3.zero, Vector3.one);

            slot.In_Regist(Slot_Index.Char_Battle_One, char_slot[0], false);
            slot.In_Regist(Slot_Index.Char_Battle_Two, char_slot[1], false);
            slot.In_Regist(Slot_Index.Char_Battle_Three, char_slot[2], false);
            
            slot.In_Regist(Slot_Index.Char_Battle_Support, FriendLeader);

            Party_Deck.Add(slot);

            Item_QuestParty party_slot = slot.transform.GetComponent<Item_QuestParty>();

            //스킬 보여주기
            party_slot.SetLeaderSkill(char_slot[0]);
            party_slot.SetHelperSkill(FriendLeader);
        }

        Position_Drag.Initialize();
    }

    /// <summary>
    /// Drag pages are zero-based, so page 0 stores PartyIndex 1.
    /// </summary>
    public void Deck_Scroll_End(int index)
    {
        _questInfo.PartyIndex = index + 1;
    }

    /// <summary>
    /// Does nothing without a quest. If the selected deck fails Check_Regist_Deck, the empty-slot
    /// popup opens and the method stops before any sound or request.
    /// </summary>
    public void Btn_Start()
    {
        if (_questInfo == null)
            return;

        // PartyIndex 2 reads Party_Deck[1].
        if (!Party_Deck[_questInfo.PartyIndex - 1].Check_Regist_Deck())
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_party_slot));

            return;
        }

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_start_touch);

        // Tutorial starts go through TutorialManager with the quest's own helper and send no
        // request.
        if (!Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.QuestStart(_questInfo.HelperBallInfo);


            if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
            {
                SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
            }

            return;
        }

        // Outside the tutorial, the chosen helper is posted first, and only its reply moves on to
        // the stage start or the multiplayer hand-off. FriendLeader must be set by then, since its
        // ball_id is sent.
        QPacket param = new QPacket("setLastUserPage", PACKET_TYPE.POST);

        param.Params.Add("friendIdx", _questInfo.HelperUid.ToString());
        param.Params.Add("ball_id", FriendLeader.ball_id.ToString());

        SingletoneMonobehaviour<TestServer>.Instance.Send(param, SetLastUser_CallBack, true);
    }

    private void SetLastUser_CallBack(object[] obj)
    {
        // Stage quests ask the server to start the game and continue in Start_CallBack. Every
        // other quest type goes to the multiplayer quest UI.
        if (_questInfo.Type == QuestType.Stage)
        {
            QPacket param = new QPacket("gameStartPage", PACKET_TYPE.POST);

            param.Params.Add("stage_id", _questInfo.StageId.ToString());
            param.Params.Add("friend_idx", _questInfo.HelperUid.ToString());
            param.Params.Add("select_deck_idx", _questInfo.PartyIndex.ToString());
            // Indexed by PartyIndex - 1 because Party_Deck is zero-based.
            List<ulong> uids = Party_Deck[_questInfo.PartyIndex - 1].Get_Regist_Uids();

            int totalValue = 0;
            // Adds up luck over the registered uids and skips zero uids; the loop stops before the
            // last entry.
            for (int i = 0; i < uids.Count - 1; i++)
            {
                if (uids[i] != 0)
                {
                    totalValue += UserDataManager.MonsterInfos.GetData(uids[i]).luck.Value;
                }
            }

            SingletoneMonobehaviour<TestServer>.Instance.Send(param, Start_CallBack, true);
        }
        else
        {
            // Stored so the multiplayer UI receives the friend's leader through _questInfo.
            _questInfo.HelperBallInfo = FriendLeader;

            // A guest in a friend room stops here without a hand-off.
            if (_questInfo.Type == QuestType.Multi_Friend && _questInfo.IsHost == false)
            {
                return;
            }

            if (_isRequestRoomInfo == true)
            {
                JJDebug.LogError("Waiting Room Info.");

                return;
            }

            _isRequestRoomInfo = true;

            // Reads the saved party directly with the one-based PartyIndex, and skips uids that
            // have no monster data.
            var uids = UserDataManager.PartyData.Get_Party_Slot(_questInfo.PartyIndex);
            int totalValue = 0;
            foreach (var p in uids)
            {
                var mon = UserDataManager.MonsterInfos.GetData(p);
                if(mon == null) continue;

                totalValue += (mon.att.Value + mon.hp.Value);
            }

            
            SingletoneMonobehaviour<InGameDataManager>.Instance.QuestType = _questInfo.Type;
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_multiplayQuest, _questInfo);
        }
    }

    /// <summary>
    /// Ignored until the tutorial is done.
    /// </summary>
    public void OnClickGiftButton()
    {
        if (!Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            return;
        }

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_mailbox);
    }

    /// <summary>
    /// Handles the gameStartPage reply. It copies field level, stamina, last charge time and game
    /// key into UserDataManager, sets up single-player data with the chosen party and friend
    /// leader, then switches to the ingame scene through the loading popup's callback.
    /// </summary>
    public void Start_CallBack(object[] obj)
    {
        gameStartPage packet = obj[0] as gameStartPage;

        if (packet == null)
        {
            JJDebug.LogError("gameStartPage Packet is NULL.");
            return;
        }

        UserDataManager.FieldLevelID.Value = packet.fieldlevel_id;
        UserDataManager.Stemina.Value = packet.retAction_force;
        UserDataManager.LastChargeTime.Value = packet.retLast_charge_time;

        UserDataManager.GameKey.Value = packet.gamekey;
        SingletoneMonobehaviour<InGameDataManager>.Instance.isMulti = false;
        SingletoneMonobehaviour<InGameDataManager>.Instance.InitGameData(_questInfo.Type, _questInfo.StageId, _questInfo.PartyIndex, FriendLeader, packet.drop_item_list);

        IndicatorManager.Instance.OpenLoadingPopUp
        (() =>
            {
                SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE.ingame);
            });
    }
}
