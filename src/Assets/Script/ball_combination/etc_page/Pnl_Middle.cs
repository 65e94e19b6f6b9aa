/*
 * Runs the lobby's lower-middle menu: a rotating banner, the leader-portrait info panel, and
 * buttons that send the player to quests, missions, mailbox, exploration or the shop. Open starts
 * the flow by booting the tutorial at fixed phases, feeding the current party to the portrait
 * controller, and requesting lobby data from the server. CheckProvider_CallBack then refills three
 * data tables, stores new-item counts, starts the banner rotation and may show an achievement
 * popup. Portrait changes arrive through the controller event that is subscribed in OnEnable.
 * OnChangePortrait fills the panel and stores the uid that Convert_Locale later uses to
 * re-translate the name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 화면 중앙 하단 메뉴 UI
/// 퀘스트, 몬핀, 미션 등등
/// </summary>
public class Pnl_Middle : BaseUIFrame
{
    [SerializeField]
    private Image _bannerImage;

    [SerializeField]
    private GameObject _giftButton;

    [SerializeField]
    private GameObject[] _eventQuestButton = new GameObject[2];

    [SerializeField]
    private Image _leaderIconImage;

    [SerializeField]
    private Image _ballLevelBgImage;

    [SerializeField]
    private Image _ballrarity;

    [SerializeField]
    private Image _ballexp;


    [SerializeField]
    private Text _ballLevelLabel;

    [SerializeField]
    private Image _ballTypeImage;

    [SerializeField]
    private Text _ballNameLebel;

    [SerializeField]
    private Image _ballGradeImage;

    [SerializeField]
    private GameObject _questButton;

    [SerializeField]
    private GameObject _missionButton;

    [SerializeField]
    private GameObject _bossBattleButton;

    [SerializeField]
    private GameObject _exploreButton;

    [SerializeField]
    private BallPortraitController _ballPortraitController;

    
    [SerializeField]
    private Text[] MenuNewCount;

    [SerializeField]
    private Status_UI _ball_Status;

    /// <summary>
    /// Uid last shown by OnChangePortrait. It stays 0 until a portrait is shown, and Convert_Locale
    /// then does nothing.
    /// </summary>
    private ulong _nBallUid;

    /// <summary>
    /// Banners currently being rotated. Set_Banner replaces the list, and the index below selects
    /// the banner shown and clicked.
    /// </summary>
    private List<banner> banner_list = new List<banner>();
    private int current_banner_idx = 0;

    /// <summary>
    /// If the banner has no Button component, the call does nothing. The other Set* toggles below
    /// follow the same rule for their own objects.
    /// </summary>
    public void SetBanner(bool iIs)
    {
        Button t_oButton = _bannerImage.GetComponent<Button>();
        if (t_oButton != null)
            t_oButton.interactable = iIs;
    }

    public void SetGift(bool iIs)
    {
        Button t_oButton = _giftButton.GetComponent<Button>();
        if (t_oButton != null)
            t_oButton.interactable = iIs;
    }

    public void SetQuest(bool iIs)
    {
        Button t_oButton = _questButton.GetComponent<Button>();
        if (t_oButton != null)
            t_oButton.interactable = iIs;
    }

    public void SetMission(bool iIs)
    {
        Button t_oButton = _missionButton.GetComponent<Button>();
        if (t_oButton != null)
            t_oButton.interactable = iIs;
    }

    public Transform GetQuestButton()
    {
        return _questButton.transform;
    }

    public Transform GetGiftButton()
    {
        return _giftButton.transform;
    }

    public void SetEvent(bool iIs)
    {
        // Applies the same interactable flag to every event quest button in the array, whatever
        // its length.
        for (int nIdx = 0; nIdx < _eventQuestButton.Length; ++nIdx)
        {
            Button t_oButton = _eventQuestButton[nIdx].GetComponent<Button>();
            if (t_oButton != null)
                t_oButton.interactable = iIs;
        }
    }

    public void Set_Banner(List<banner> info)
    {
        // A null or empty list hides the banner and stops the rotation started by name, so no
        // coroutine keeps indexing an empty list.
        if (info == null || info.Count == 0)
        {
            _bannerImage.gameObject.SetActive(false);
            StopCoroutine("Change_Banner");
            return;
        }

        banner_list = info;
        // Starting by string name is what lets StopCoroutine("Change_Banner") above stop it.
        StartCoroutine("Change_Banner");
    }

    IEnumerator Change_Banner()
    {
        // Shows one banner every 10 seconds, forever. With 3 banners the index goes 0, 1, 2, then
        // 3, which the wrap check turns back to 0.
        while(true)
        {
            // Also resets the index when a newer, shorter list has replaced banner_list.
            if (current_banner_idx >= banner_list.Count)
                current_banner_idx = 0;

            string thumbnail = banner_list[current_banner_idx].thumbnail_name;
            _bannerImage.gameObject.SetActive(true);
            _bannerImage.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BANNER), thumbnail));
            yield return new WaitForSeconds(10f);
            // The index is advanced only after the wait, so while a banner is on screen
            // current_banner_idx still points at it and OnClickBanner acts on that banner.
            current_banner_idx = current_banner_idx + 1;
        }
    }

    public void OnClickBanner()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        // The banner's event_type is cast to BANNER_MOVE_TYPE. A value that matches no case only
        // plays the touch sound.
        switch((BANNER_MOVE_TYPE)banner_list[current_banner_idx].event_type)
        {
            case BANNER_MOVE_TYPE.NOTICE:
                // A notice banner does not switch screens. It asks the server for the information
                // page for the device's country code, and the reply opens the notice list.
                QPacket packet = new QPacket("requestInformationPage", PACKET_TYPE.POST);
                packet.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
                SingletoneMonobehaviour<TestServer>.Instance.Send(packet, RequestInfomation_CallBack, false);
                break;
            case BANNER_MOVE_TYPE.EVENT_STAGE:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_eventquest);
                break;
            case BANNER_MOVE_TYPE.EVENT_GACHA:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 0);
                break;
            case BANNER_MOVE_TYPE.SERIAL_CODE:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_serialcode);
                break;
        }
    }

    private void RequestInfomation_CallBack(object[] obj)
    {
        informationData t_PacketData = obj[0] as informationData;
        // The notice list popup opens only when the reply has at least one entry.
        if(t_PacketData.entry.Count > 0)
            SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_notice_list", new object[] { t_PacketData }, OnClick_Webview);
    }

    private void OnClick_Webview(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }
    private void OnClosePopUp(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

    public void OnClickGiftButton()
    {
        // Tutorial feedback is given only while the tutorial is booted and the present-box phase
        // is unfinished. The mailbox opens in every case.
        if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            if (SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.PRESENT_BOX) == false)
            {
                SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
            }
        }

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_mailbox);
    }
    public void OnClickBossBattleButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // Shows a confirm popup titled "Boss Battle" with the text "1". OnClosePopUp just closes
        // it.
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp("Boss Battle", "1", OnClosePopUp);
    }

    public void OnClickExploreButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_exploreList);
    }

    public void OnClickQuestButton()
    {
        // When Util.Check_Inven(0) returns false, the click is ignored with no sound. The other
        // menu handlers below that use this check behave the same way.
        if (!Util.Check_Inven(0))
            return;

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        // Before the tutorial is done, the quest screen is not opened. The click only reports to
        // the tutorial manager.
        if (Singletone<UserDataManager>.Instance.IsTutorialDone() == false)
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
        }
        else
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);
        }
    }

    public void OnClickEventQuestButton(int index)
    {
        if (!Util.Check_Inven(0))
            return;

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_eventquest);
    }

    public void OnClickMissionButton()
    {
        if (!Util.Check_Inven(0))
            return;

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        
        if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            // While the booted tutorial still has any of the stage 2–5 home phases unfinished, the
            // tutorial is notified and the achievement list opens with an explicit null parameter,
            // and the method returns there.
            if (SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_HOME) == false
                || SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_3_HOME) == false
                || SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_4_HOME) == false
                || SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_5_HOME) == false
                )
            {
                SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_achievement_list, null);
                return;
            }
        }

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_achievement_list);
    }

    public void OnClickEventMissionButton(int index)
    {
        if (!Util.Check_Inven(0))
            return;

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_achievement_list);
    }

    public void OnClickEventGachaaButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop,0);
    }

    private void OnChangePortrait(ulong ballUid)
    {
        MonsterInfo t_CurrentSlotInfo;

        // After the tutorial, the uid must exist in the user's monsters, or an error is logged and
        // the panel is left unchanged. During the tutorial, a fixed master-table entry (id 7199)
        // at its max_level is shown instead.
        if (Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            t_CurrentSlotInfo = UserDataManager.MonsterInfos.GetData(ballUid);
            if (t_CurrentSlotInfo == null)
            {
                JJDebug.LogError("Invalid ballUid : " + ballUid);
                return;
            }
        }
        else
        {
            static_ball_item t_ball = new static_ball_item();
            t_ball = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(7199);

            t_CurrentSlotInfo = new MonsterInfo(t_ball, t_ball.max_level);
        }

        // The leader icon is shown only when this uid is in the first slot of the current party.
        _leaderIconImage.enabled = UserDataManager.PartyData.GetCurrentParty()[0] == ballUid;

        _ballNameLebel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, t_CurrentSlotInfo.Ball_Data.ball_id);
        // The level is formatted as a plain number, for example 12 becomes "12".
        _ballLevelLabel.text = string.Format("{0}", t_CurrentSlotInfo.level.Value);

        _ballTypeImage.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ELEMENTAL), t_CurrentSlotInfo.Ball_Data.elemental_id));
        _ballrarity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(t_CurrentSlotInfo.Ball_Data.rarity_id, 2));
        _ball_Status.Set_Value(t_CurrentSlotInfo);
        // The uid is stored last, so a lookup failure above leaves the previous uid for
        // Convert_Locale.
        _nBallUid = ballUid;
    }

    public override void Open(object param)
    {
        base.Open(param);
        // The tutorial is booted in two cases. The first is before the tutorial is done, while
        // WELCOME is unfinished. The second is when every listed phase from stage 1 through
        // PRESENT_BOX is finished but STAGE_3_HOME is not. The else branch is also reached once
        // the tutorial is done.
        if (Singletone<UserDataManager>.Instance.IsTutorialDone() == false
            && SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.WELCOME) == false)
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }
        else
        {
            if (SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_WAVE_1)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_WAVE_2)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_WAVE_3)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_WAVE_3_KILLED_BOSS) == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_RESULT)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_RESULT_RANK_UP)    == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_HOME)              == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_QUEST_SELECT)      == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_WAVE_3)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_WAVE_1)            == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_WAVE_3_KILLED_BOSS) == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_END_HOME)          == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.PRESENT_BOX)               == true  &&
                SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_3_HOME)              == false
            )
            {
                SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
            }
        }

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        // Portraits are filled before the lobby request goes out, so they do not wait on the
        // server reply.
        _ballPortraitController.SetBalls(UserDataManager.PartyData.GetCurrentParty());

        checkProvider();
    }

    private void checkProvider()
    {
        // Requests the lobby data that CheckProvider_CallBack unpacks.
        QPacket t_packet = new QPacket("getTotalLobbyCallPage", PACKET_TYPE.POST);
        t_packet.open_popup = false;

        SingletoneMonobehaviour<TestServer>.Instance.Send(t_packet, CheckProvider_CallBack, false);
    }

    private void CheckProvider_CallBack(object[] obj)
    {
        getTotalLobbyCallPage t_oPacket = obj[0] as getTotalLobbyCallPage;

        // 스테이지 이벤트
        Singletone<DataTableManager>.Instance.Clear_Datatable("static_stage_event");
        // Each table is cleared before it is refilled, so entries from an earlier lobby call do
        // not pile up with the new ones.
        for(int idx = 0; idx < t_oPacket.static_stage_event.Count; ++idx)
            Singletone<DataTableManager>.Instance.Set_DataTable("static_stage_event", t_oPacket.static_stage_event[idx]);

        // 캐시 결제
        Singletone<DataTableManager>.Instance.Clear_Datatable("static_cash");
        for (int idx = 0; idx < t_oPacket.static_cash.Count; ++idx)
            Singletone<DataTableManager>.Instance.Set_DataTable("static_cash", t_oPacket.static_cash[idx]);

        // 상점 상품
        Singletone<DataTableManager>.Instance.Clear_Datatable("static_shop_item");
        for (int idx = 0; idx < t_oPacket.static_shop_item.Count; ++idx)
            Singletone<DataTableManager>.Instance.Set_DataTable("static_shop_item", t_oPacket.static_shop_item[idx]);

        // New counts are stored here before Set_NewCount and Refresh_NewInfo read them below.
        Singletone<UserDataManager>.Instance.Set_NewCount(t_oPacket);
        UserDataManager.MonpinPoint.Value = t_oPacket.monpin_count;

        // A null notice list is skipped. Each notice that is present is queued as a system
        // message.
        if (t_oPacket.tbl_notice != null)
        {
            foreach (notice v in t_oPacket.tbl_notice)
            {
                GameSceneController.Instance.Add_System_Msg(new notice_info(v));
            }
        }
        
        Set_Banner(t_oPacket.static_banner);
        Set_NewCount();
        GameSceneController.Instance.Refresh_NewInfo();

        // The achievement result is stored before Open_Achivement_Popup reads it back from
        // UserDataManager.
        Singletone<UserDataManager>.Instance.Set_Result_Achivement((string)t_oPacket.achievement_end);
        Open_Achivement_Popup();
    }

    private void Open_Achivement_Popup()
    {
        string achivement = Singletone<UserDataManager>.Instance.Result_Achivement;
        // A null or empty result shows no popup.
        if (string.IsNullOrEmpty(achivement))
            return;

        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_achivement", new object[] { achivement }, null);
    }

    /// <summary>
    /// Uses MenuNewCount slots 1 to 5 only, so the array needs at least six entries. Slot 0 is
    /// never written here.
    /// </summary>
    private void Set_NewCount()
    {
        int newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.ADVENTURE_COMPLATE);
        Util.Set_NewCount(MenuNewCount[1], newCnt);

        newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.EVENT_GACHA);
        Util.Set_NewCount(MenuNewCount[2], newCnt);

        newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.EVENT_QUEST);
        Util.Set_NewCount(MenuNewCount[3], newCnt);

        newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.EVENT_DUNGEON);
        Util.Set_NewCount(MenuNewCount[4], newCnt);

        newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.MAILBOX);
        Util.Set_NewCount(MenuNewCount[5], newCnt);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribes here and unsubscribes in OnDisable, so party and portrait changes update this
        // panel only while it is enabled.
        UserDataManager.PartyData.OnChangeEvent += OnChangePartyData;
        _ballPortraitController.OnChangePortraitEvent += OnChangePortrait;
    }

    public override void Convert_Locale(SystemLanguage eLanguage)
    {
        // Until a portrait has been shown, nothing is converted, including the base frame's
        // conversion.
        if (_nBallUid == 0)
            return;

        base.Convert_Locale(eLanguage);

        // 소환수 이름 갱신
        MonsterInfo t_CurrentSlotInfo = UserDataManager.MonsterInfos.GetData(_nBallUid);
        if (t_CurrentSlotInfo == null)
        {
            JJDebug.LogError("Invalid ballUid : " + _nBallUid);
            return;
        }

        _ballNameLebel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, t_CurrentSlotInfo.Ball_Data.ball_id);
        
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserDataManager.PartyData.OnChangeEvent -= OnChangePartyData;
        _ballPortraitController.OnChangePortraitEvent -= OnChangePortrait;
    }

    private void OnChangePartyData(int partyIndex)
    {
        // Re-feeds the portraits from the current party. The party index argument is not
        // consulted.
        _ballPortraitController.SetBalls(UserDataManager.PartyData.GetCurrentParty());
    }

    private void Start()
    {
        // Unity runs OnEnable before Start, so the event subscriptions exist before Open runs.
        // Open feeds the portraits the party that is current before party 1 is selected, and a
        // later party change reaches them through OnChangePartyData.
        Open(null);
        UserDataManager.PartyData.SetCurrentParty(1);
    }

    private void Update()
    {

    }
}
