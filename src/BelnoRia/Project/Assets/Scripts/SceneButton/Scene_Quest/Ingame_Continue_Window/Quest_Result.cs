/*
 * Shows the results screen after a quest stage, built from the server's end-of-game data passed to
 * Open. Open fills two panels up front: the score panel (total score, time and achievement
 * bonuses, mission stars, coin total, party monster levels) and the reward panel (one icon per
 * reward). Rewards are credited to the user's data as the panels are built. Update then runs a
 * per-frame state machine for whichever ResultState is current. The score panel reveals stars and
 * may show the mission window. The exp panel animates the user's exp and rank, then each party
 * monster's exp, then plays the reward boxes one at a time, chained through Effect_Finish. The OK,
 * retry and next buttons move through ResultState; the last states may offer a friend request to
 * the helper friend before Move_Panel changes scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



public class Quest_Result : BaseUIFrame
{
    private const string LABEL_TIME_BONUS = "lb_TimeBonus";
    private const string LABEL_ACHIEVEMENT_BONUS = "lb_AchievementBonus";
    private const string LABEL_BALL_SKILL_BONUS = "lb_BallSkillBonus";
    private const string LABEL_NEXT_RANK_POINT = "lb_NextRankPoint";
    private const string LABEL_ACTION_POINT = "lb_activepoint";
    private const string LABEL_FRIEND = "lb_Friend";

    private const string LABEL_CAPACITY = "lb_Capacity";
    private const string LABEL_MAXIMUM = "lb_Maximum";
    private const string LABEL_ALL_RECOVERY = "lb_AllRecovery";


    /// <summary>
    /// Phases of the exp panel, run in this order by ExpPanelUpdate. RankUp waits until
    /// CloseLevelUpWindow moves on to BallExp, and Reward plays the reward boxes in turn.
    /// </summary>
    private enum ExpState
    {
        UserExp = 0,
        RankUp,
        BallExp,
        Reward,


        End,
    }


    /// <summary>
    /// Animation state for one party slot. It is a struct, so the code always changes it through
    /// mPartyMonsterInfos[i] so that the array element itself is updated.
    /// </summary>
    private struct PartyMonsterData
    {
        /// <summary>
        /// Level before the quest; the final icon update shows the level-up effect only if the
        /// server's level differs from it.
        /// </summary>
        public int StartLevel;
        public int NowLevel;
        public float NowExp;
        public MonsterInfo MonsterInfo;

        public bool IsAnimetionEnd;

        public Image GaugeImage;
    }



    [SerializeField]
    GameObject Pnl_Step_1;

    [SerializeField]
    Text Get_User_Exp;
    [SerializeField]
    Text Get_Coin;
    [SerializeField]
    ST_ImageString ScoreString;
    [SerializeField]
    ST_ImageString UserRankString;
    [SerializeField]
    List<Transform> Party_infos;

    [SerializeField]
    Text TimeBonusScore;        // 시간 보너스
    [SerializeField]
    Text AchievementBonusScore; // 달성 보너스
    [SerializeField]
    Text SkillBonusScore;       // 스킬 보너스
    [SerializeField]
    GameObject[] StarObject;    // 별 오브젝트들
    [SerializeField]
    GameObject CoinBonusEffect, ExpBonusEffect;

    [SerializeField]
    GameObject MissionWindow;
    [SerializeField]
    GameObject[] MissionStars;
    [SerializeField]
    Text[] MissionTexts;


    [SerializeField]
    GameObject Pnl_Step_2;
    
    [SerializeField]
    Transform RewardList;

    [SerializeField]
    Image ExpGauge;
    [SerializeField]
    Text ExpText;

    [SerializeField]
    UnityEngine.UI.Button Btn_retry;
    [SerializeField]
    UnityEngine.UI.Button Btn_ok;

    [SerializeField]
    UnityEngine.UI.Button Btn_next;
    [SerializeField]
    UnityEngine.UI.Button ButtonNextStep;

    [SerializeField]
    RankUpDialog RankUpDialog;

    [SerializeField]
    Text LocalizeTimeBonus;
    [SerializeField]
    Text LocalizeAchievementBonus;
    [SerializeField]
    Text LocalizeBallSkillBonus;
    [SerializeField]
    Text LocalizeNextRankPoint;
    [SerializeField]
    Text LocalizeActionPoint;
    [SerializeField]
    Text LocalizeFriend;
    [SerializeField]
    Text LocalizeMaxActionPointUp;
    [SerializeField]
    Text LocalizeMaxFriendPointUp;
    [SerializeField]
    Text LocalizeAllRecovery;

    List<GameObject> regist_partys = new List<GameObject>();
    /// <summary>
    /// Reward icons whose opening effect the Reward phase plays in order, indexed by
    /// CurrentBoxIndex; Reset_Data destroys them on Close.
    /// </summary>
    List<Item_Stage_Clear> regist_reward = new List<Item_Stage_Clear>();
    /// <summary>
    /// Holds a ResultState as an int, so Btn_Ok_Event can step to the next state by adding one.
    /// </summary>
    public int CurrentStep { get; private set; }
    /// <summary>
    /// The numeric order matters: ChangeState shows panel 2 and the buttons for every value from
    /// EXP up, and OK moves SCORE(1) to EXP(2) to LOBBY(3).
    /// </summary>
    enum ResultState { NONE = 0, SCORE = 1, EXP = 2, LOBBY = 3, RETRY = 4, NEXT = 5 }

    gameEndPage Result_Data;


    getFriendInfoPage frienddata;

    /// <summary>
    /// True while a reward box effect plays; Effect_Finish clears it so the next box can start.
    /// </summary>
    bool Effect_state;
    bool StartAnimation;
    /// <summary>
    /// Seconds left before the next reward box may start. Update lowers it every frame, so it can
    /// go below zero, and the Reward phase treats that as elapsed.
    /// </summary>
    float RemainTime;
    int CurrentBoxIndex;


    enum ScoreState
    {
        Star = 0,
        Achievement,
        End,
    }

    System.DateTime mAnimationStartTime;
    float mExpGaugeNowValue;

    /// <summary>
    /// Seconds between revealing stars, and the pause after the last star before the score phase
    /// ends.
    /// </summary>
    static float mStarAnimationTime = 0.4f;
    static float mStarEndIntervalTime = 0.8f;
    ScoreState mScoreState;
    ExpState mExpState;

    /// <summary>
    /// Exp added to the shown values each frame, not each second. At 0.35, a gain of 35 user exp
    /// takes 100 frames; monsters gain 1 exp per frame.
    /// </summary>
    static float mAddExpValue = 0.35f;
    static float mAddMonsterExpValue = 1.0f;

    bool mIsNewAchievement;

    float mAnimationTimer;
    int mActiveStarCount;
    /// <summary>
    /// The 1-based index of the last cleared mission, and of the last newly cleared one, set in
    /// Set_Step_1. They decide how many stars animate and which bonus effects show.
    /// </summary>
    int mMaxActiveStarCount;
    int mMaxNewActiveStarCount;
    
    float mUserExp;
    float mTargetUserExp;
    int mUserRank;
    bool mIsLevelUp;
    int mOldUserRank;
    PartyMonsterData[] mPartyMonsterInfos;
    bool mIsSkip;

    Item_Character[] mIconList;



    /// <summary>
    /// Set to 1 by Open and to 2 once visibleButton shows the end buttons.
    /// </summary>
    public int State { get; private set; }

    /// <summary>
    /// Points to the most recently awakened window, so other code can reach it without a reference.
    /// </summary>
    public static Quest_Result instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        CurrentStep = (int)ResultState.SCORE;
    }

    public void OnClickCloseButton() { }



    protected override void OnEnable()
    {
        base.OnEnable();
        // The back-button handler is subscribed only while enabled; OnDisable removes it so a
        // disabled window no longer gets the event.
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    /// <summary>
    /// Both panels are built before ChangeState(SCORE), because the star animation it starts reads
    /// the star counts that Set_Step_1 computes. A param of another type leaves Result_Data null.
    /// </summary>
    public override void Open(object param)
    {
        base.Open(param);
        Result_Data = param as gameEndPage;

        Set_Step_1();
        Set_Step_2();
        ChangeState(ResultState.SCORE);
        State = 1;

        // Fills the fixed captions from the UI locale table, using the label keys declared at the
        // top of the class.
        LocalizeTimeBonus.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_TIME_BONUS);
        LocalizeAchievementBonus.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_ACHIEVEMENT_BONUS);
        LocalizeBallSkillBonus.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_BALL_SKILL_BONUS);
        LocalizeNextRankPoint.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_NEXT_RANK_POINT);
        LocalizeActionPoint.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_ACTION_POINT);
        LocalizeFriend.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_FRIEND);

        LocalizeMaxActionPointUp.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_CAPACITY);
        LocalizeMaxFriendPointUp.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_MAXIMUM);
        LocalizeAllRecovery.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_ALL_RECOVERY);

        TutorialManager _tutorialManager = SingletoneMonobehaviour<TutorialManager>.Instance;
        // Because && binds tighter than ||, this boots the tutorial whenever
        // STAGE_5_WAVE_1_KILLED_BOSS is unfinished, whatever the first two tests give.
        if (!_tutorialManager.IsBoot() && !_tutorialManager.IsFinish(TutorialPhase.STAGE_1_RESULT) ||
            !_tutorialManager.IsFinish(TutorialPhase.STAGE_5_WAVE_1_KILLED_BOSS))
        {
            SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(SceneStateType.FIRST_LOBBY_SCENE);
            _tutorialManager.BootTutorial();
        }
    }

    public override void Close()
    {
        base.Close();
        Reset_Data();
    }
    
    void Reset_Data()
    {
        for (int i = 0; i < regist_reward.Count; i++)
        {
            GameObject.DestroyObject(regist_reward[i].gameObject);
        }

        for (int i = 0; i < regist_partys.Count; i++)
        {
            GameObject.DestroyObject(regist_partys[i].gameObject);
        }
    }

    /// <summary>
    /// Sets the step, switches panels and buttons, then runs that step's setup. Panel 1 shows only
    /// in SCORE; panel 2 shows from EXP on, including LOBBY, RETRY and NEXT.
    /// </summary>
    void ChangeState(ResultState iState)
    {
        CurrentStep = (int)iState;
        Pnl_Step_1.SetActive(CurrentStep == (int)ResultState.SCORE);
        Pnl_Step_2.SetActive(CurrentStep >= (int)ResultState.EXP);

        // Event quests never show retry or next. The OK button keeps whatever state it already
        // had.
        if (SingletoneMonobehaviour<InGameDataManager>.Instance.QuestType == QuestType.Event)
        {
            Btn_retry.gameObject.SetActive(false);
            Btn_next.gameObject.SetActive(false);
        }
        else
        {
            // On entering EXP these buttons are turned on here but hidden again at once by
            // InitializeExpPanel; visibleButton brings them back when the animations end.
            Btn_ok.gameObject.SetActive(iState >= ResultState.EXP);
            Btn_retry.gameObject.SetActive(iState >= ResultState.EXP);
            Btn_next.gameObject.SetActive(iState >= ResultState.EXP);
        }


        switch ((ResultState)CurrentStep)
        {
            case ResultState.SCORE: InitializeScorePanel(); break;
            case ResultState.EXP: InitializeExpPanel(); break;

            case ResultState.LOBBY:
            case ResultState.RETRY:
            case ResultState.NEXT:
            {
                // After the tutorial, the friend who helped (friend_idx) is looked up first, and
                // scene change waits for SearchFriend_CallBack. During the tutorial the scene
                // changes at once.
                if (Singletone<UserDataManager>.Instance.IsTutorialDone())
                {
                    // 친구 검색
                    QPacket packet = new QPacket("getFriendInfoPage", PACKET_TYPE.POST);
                    packet.Params.Add("findType", "2");
                    packet.Params.Add("friendIdx", this.Result_Data.friend_idx.ToString());
                    SingletoneMonobehaviour<TestServer>.Instance.Send(packet, SearchFriend_CallBack, false);
                }
                else
                {
                    Move_Panel();
                }
            }
            break;
        }
    }


    /// <summary>
    /// Ends the RankUp wait: hides the dialog and resumes the exp panel at the party monster phase.
    /// </summary>
    public void CloseLevelUpWindow()
    {
        this.RankUpDialog.gameObject.SetActive(false);
        StartAnimation = true;
        mExpState = ExpState.BallExp;
    }

    /// <summary>
    /// Ends the ScoreState.Achievement wait, so the next ScorePanelUpdate shows ButtonNextStep.
    /// </summary>
    public void CloseAchievementWindow()
    {
        MissionWindow.gameObject.SetActive(false);
        mScoreState = ScoreState.End;
    }

    void SearchFriend_CallBack(object[] obj)
    {
        // A nonzero state means no friend popup: go straight to the scene change. Otherwise the
        // popup is built from the friend's leader ball, found by key.
        frienddata = (getFriendInfoPage)obj[0];

        if (frienddata.state != 0)
        {
            Move_Panel();
            return;
        }

        // If no ball in the list matches leader_ball_key, the popup gets this newly built
        // RBallInfo.
        RBallInfo RBall = new RBallInfo();
        for (int i = 0; i < frienddata.ball_list.Count; i++)
        {
            if (frienddata.ball_list[i].ball_key == frienddata.leader_ball_key)
            {
                RBall = frienddata.ball_list[i];
                break;
            }
        }

        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_Friend_Request", new object[] { RBall, frienddata.nick_name, frienddata.user_level }, new System.Action<int, object>(Search_Friend_CallBack));
    }

    void Search_Friend_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        // The popup returns a bool. True sends a friend invite and changes scene when the server
        // replies; false changes scene at once.
        if ((bool)obj)
        {
            // 친구 신청 보내기
            QPacket packet = new QPacket("inviteFriendPage", PACKET_TYPE.POST);
            packet.Params.Add("friendIdx", frienddata.user_idx.ToString());
            SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Request_Friend_CallBack, false);
        }
        else
        {
            Move_Panel();
        }
    }

    /// <summary>
    /// The invite reply is not inspected; the scene changes whatever the result.
    /// </summary>
    void Request_Friend_CallBack(object[] obj)
    {
        Move_Panel();
    }

    /// <summary>
    /// Acts on the step ChangeState already set, and only for Normal quests. For other quest types
    /// nothing happens here.
    /// </summary>
    void Move_Panel()
    {
        if (SingletoneMonobehaviour<InGameDataManager>.Instance.QuestType == QuestType.Normal)
        {
            switch ((ResultState)CurrentStep)
            {
                case ResultState.LOBBY:
                {
                    // If the tutorial is still running and the stage 5 boss phase is finished, the
                    // tutorial is placed at step 12 before returning to the lobby.
                    if (!Singletone<UserDataManager>.Instance.IsTutorialDone() && SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_5_WAVE_1_KILLED_BOSS))
                    {
                        SingletoneMonobehaviour<TutorialManager>.Instance.SetStepIndex(12, false);
                    }

                    IndicatorManager.Instance.OpenLoadingPopUp(delegate ()
                    {
                        SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE_STATE.FIRST_LOBBY);
                    });
                }
                break;
                case ResultState.RETRY: SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE_STATE.STAGE_RETRY); break;
                case ResultState.NEXT: SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE_STATE.STAGE_NEXT); break;
            }
        }
    }
    
    // 결과창
    void Set_Step_1()
    {
        // Missing data or an unknown stage leaves the score panel unfilled; the star counts stay
        // at zero, so no stars animate.
        if (Result_Data == null)
            return;

        var stageData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(Result_Data.stage_id);
        if (stageData == null)
            return;
        
        var inGameManager = InGameManager.Instance;

        var clearStageData = inGameManager.GetStageData();
        // The three score thresholds fill the mission texts for missions 1 to 3.
        int scoreTarget1 = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(Result_Data.stage_info.stage_id).score_target_low;
        int scoreTarget2 = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(Result_Data.stage_info.stage_id).score_target_mid;
        int scoreTarget3 = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(Result_Data.stage_info.stage_id).score_target_high;

        string scoreText1 = Singletone<TemporaryLocalizeStrings>.Instance.GetString("INGAME_SCENE_RESULT_ACHIEVEMENT", scoreTarget1);
        string scoreText2 = Singletone<TemporaryLocalizeStrings>.Instance.GetString("INGAME_SCENE_RESULT_ACHIEVEMENT", scoreTarget2);
        string scoreText3 = Singletone<TemporaryLocalizeStrings>.Instance.GetString("INGAME_SCENE_RESULT_ACHIEVEMENT", scoreTarget3);

        string newAchievementText = string.Empty;



        ulong baseScore = inGameManager.GetScore();
        // The target time is multiplied by 1000 to match the play time's unit. The time bonus is
        // the remaining time times the stage's per-unit bonus, divided by 1000 and rounded up.
        // Example: 30500 remaining with bonus 3 gives 91.5 + 0.999, truncated to 92.
        ulong clearTimeRestSec = (ulong)clearStageData.clear_target_time * 1000 - inGameManager.GetPlayTime();
        ulong timeBonusScore = (ulong)((ulong)((long)clearTimeRestSec * clearStageData.clear_time_score_bonus) / 1000d + 0.999d);

        ulong skillBonusScore = 0;

        ulong achievementBonusScore = 0;


        var achievenmentList = stageData.stage_mission;
        mMaxActiveStarCount = 0;
        mMaxNewActiveStarCount = 0;

        var messageList = new List<string>();
        var isMissionClearList = new List<bool>();
        var isNewAchievementList = new List<bool>();


        {
            // The achievement bonus is the part of the server's stage_score that base, time and
            // skill scores don't account for. It is set to 0 when they exceed it, so the unsigned
            // subtraction cannot wrap. Example: 1000 - 700 - 150 - 0 = 150.
            if (Result_Data.stage_score < (baseScore + timeBonusScore + skillBonusScore))
            {
                achievementBonusScore = 0;
            }
            else
            {
                achievementBonusScore = Result_Data.stage_score - baseScore - timeBonusScore - skillBonusScore;
            }


            if (Singletone<UserDataManager>.Instance.IsTutorialDone())
            {

                // At most three missions. A slot with no mission id (list too short or id 0) is
                // skipped, and its text and star keep their earlier state.
                for (int i = 0; i < 3; ++i)
                {
                    if (achievenmentList.Count <= i || achievenmentList[i] == 0)
                        continue;

                    var isCleared = false;

                    switch (i)
                    {
                        case 0: isCleared = Result_Data.stage_info.star1 == "y"; break;
                        case 1: isCleared = Result_Data.stage_info.star2 == "y"; break;
                        case 2: isCleared = Result_Data.stage_info.star3 == "y"; break;
                    }


                    var messageText = string.Empty;
                    switch (i)
                    {
                        case 0: messageText = scoreText1; break;
                        case 1: messageText = scoreText2; break;
                        case 2: messageText = scoreText3; break;
                    }


                    bool isNewAchivement = false;
                    if (isCleared)
                    {
                        // Counts up to the last cleared index, not the number cleared. If missions
                        // 1 and 3 are cleared but 2 is not, three stars animate.
                        mMaxActiveStarCount = i + 1;
                        switch (i)
                        {
                            case 0: isNewAchivement = Result_Data.stage_info.new_star1 == "y"; break;
                            case 1: isNewAchivement = Result_Data.stage_info.new_star2 == "y"; break;
                            case 2: isNewAchivement = Result_Data.stage_info.new_star3 == "y"; break;
                        }

                        if (isNewAchivement)
                        {
                            mMaxNewActiveStarCount = i + 1;
                            // Each new achievement adds a line to the collected text; any new one
                            // also makes the score phase open the mission window.
                            newAchievementText = string.Format("{0}\n{1}", newAchievementText, messageText);
                            mIsNewAchievement = true;
                        }
                    }


                    MissionTexts[i].text = messageText;
                    // A new achievement is only checked for cleared missions, so this star shows
                    // exactly when the mission is cleared.
                    MissionStars[i].SetActive(isCleared || isNewAchivement);

                    messageList.Add(newAchievementText);
                    isMissionClearList.Add(isCleared);
                    isNewAchievementList.Add(isNewAchivement);
                }
            }
        }

        // Bonus effects depend on the index of the last new star. New stars in slots 1 and 2 turn
        // on the coin effect; a new third star turns on both.
        CoinBonusEffect.SetActive(mMaxNewActiveStarCount >= 2);
        ExpBonusEffect.SetActive(mMaxNewActiveStarCount >= 3);


        // 코인 획득 계산
        int getCoin = 0;
        // Find_Coin_Reward credits these coins while summing them. Create_RewardList skips coins
        // for these four lists and credits coins only for achieve_reward, so each coin entry is
        // granted once.
        getCoin += Find_Coin_Reward(Result_Data.result_reward);
        getCoin += Find_Coin_Reward(Result_Data.drop_reward);
        getCoin += Find_Coin_Reward(Result_Data.slot_reward);
        getCoin += Find_Coin_Reward(Result_Data.bonus_reward);


        Get_Coin.text = getCoin.ToString();


        ScoreString.SetString(Result_Data.stage_score.ToString());
        TimeBonusScore.text = "+" + timeBonusScore.ToString();
        AchievementBonusScore.text = "+" + achievementBonusScore.ToString();
        SkillBonusScore.text = "+" + skillBonusScore.ToString();



        // One entry per returned ball, so Party_infos must have at least that many slots.
        mPartyMonsterInfos = new PartyMonsterData[Result_Data.ball_info.Count];
        mIconList = new Item_Character[Result_Data.ball_info.Count];

        for (int i = 0; i < Result_Data.ball_info.Count; i++)
        {
            PartyInfo_Set(i);
        }

        string bossCutinName = Singletone<DataTableManager>.Instance.zone_table_DataTable.GetData(stageData.zone_id).cut_in;
    }

    // 보상 종류 중 코인 이 있는지 확인
    int Find_Coin_Reward(List<RReward> rewardlist)
    {
        // Sums every reward of type 3 and credits it to the user. Other types are left to
        // Create_RewardList. An empty list gives 0.
        int coin_amount = 0;
        for (int i = 0; i < rewardlist.Count; i++)
        {
            if (rewardlist[i].type == 3)
            {
                coin_amount += rewardlist[i].amount;
                Singletone<UserDataManager>.Instance.Get_Reward(rewardlist[i]);
            }
        }
        return coin_amount;
    }


    // 우측 상단 파티 몬스터 정보
    void PartyInfo_Set(int index)
    {
        // The gauge, exp and level are read before Set_Level_N_Exp overwrites the monster with the
        // server's values, so the BallExp animation can run from the old state up to the new one.
        MonsterInfo tempMonsterInfo = UserDataManager.MonsterInfos.GetData(Result_Data.ball_info[index].key);
        Party_infos[index].FindChild("LevelBG/LevelGage").GetComponent<Image>().fillAmount = tempMonsterInfo.Next_ExpBar_Vale();
        mPartyMonsterInfos[index].GaugeImage = Party_infos[index].FindChild("LevelBG/LevelGage").GetComponent<Image>();
        mPartyMonsterInfos[index].NowExp = tempMonsterInfo.exp.Value;
        mPartyMonsterInfos[index].NowLevel = tempMonsterInfo.level.Value;
        mPartyMonsterInfos[index].StartLevel = tempMonsterInfo.level.Value;

        tempMonsterInfo.Set_Level_N_Exp(Result_Data.ball_info[index].level, Result_Data.ball_info[index].exp);
        mPartyMonsterInfos[index].MonsterInfo = tempMonsterInfo;

        // PrevValue differs only if the server's level changed the stored level, so the level-up
        // sound plays while the screen is being built.
        if (tempMonsterInfo.level.PrevValue != tempMonsterInfo.level.Value)
        {
            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_levelup);
        }
        

        Item_Character icon = Item_Character.Create_Item(tempMonsterInfo, ITEM_CHARACTER_TYPE.MY_BALL, Party_infos[index].FindChild("img_slot"), Vector3.zero, Vector3.one);
        mIconList[index] = icon;
        // The icon keeps the pre-quest level until the exp animation raises it.
        mIconList[index].SetLevel(mPartyMonsterInfos[index].NowLevel, false);
    }






    // 드랍 템선택창
    void Set_Step_2()
    {
        // Icons are added under RewardList in this order, which is also the order the Reward phase
        // opens them. Only achieve_reward shows coin entries.
        if (Result_Data.drop_reward != null)
            Create_RewardList(Result_Data.drop_reward, RewardList, Ingame_Reward_Type.BASE);
        JJDebug.Log("drop_reward");
        if (Result_Data.slot_reward != null)
            Create_RewardList(Result_Data.slot_reward, RewardList, Ingame_Reward_Type.SLOT);
        JJDebug.Log("slot_reward");
        if (Result_Data.bonus_reward != null)
            Create_RewardList(Result_Data.bonus_reward, RewardList, Ingame_Reward_Type.LUCKY);
        JJDebug.Log("bonus_reward");
        if (Result_Data.result_reward != null)
            Create_RewardList(Result_Data.result_reward, RewardList, Ingame_Reward_Type.BASE);
        JJDebug.Log("result_reward");
        if (Result_Data.achieve_reward != null)
            Create_RewardList(Result_Data.achieve_reward, RewardList, Ingame_Reward_Type.BASE, true);
        JJDebug.Log("achieve_reward");
    }

    /// <summary>
    /// Creates an icon for each reward and credits it to the user. Coins are skipped unless
    /// coinview is set, and type 15 is always skipped, neither shown nor credited here.
    /// </summary>
    void Create_RewardList(List<RReward> list, Transform parent, Ingame_Reward_Type type, bool coinview = false)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            if (coinview == false && list[i].type == 3)
            {
                continue;
            }

            if(list[i].type == 15)
            {
                continue;
            }

            // 생성할 자리를 지정해준다
            Item_Stage_Clear item = Item_Stage_Clear.Create_Item(type, list[i], parent, Vector3.zero, Vector3.one);
            // When this item's effect ends, Effect_Finish moves on to the next box after a
            // one-second gap.
            item.EndEffect_CallBack = Effect_Finish; // 연출 끝났을 때 호출할 이벤트 추가

            // The add runs while the count is 0 to 15, so at most 16 items are tracked. Later
            // items are still created and credited, but the Reward phase does not play them and
            // Reset_Data does not destroy them.
            if (regist_reward.Count <= 15)
                regist_reward.Add(item); // 리워드 갯수 추가

            // 보상 받기
            Singletone<UserDataManager>.Instance.Get_Reward(list[i]);
        }
    }

    void Update()
    {
        // The countdown runs in every state; only the Reward phase reads it.
        RemainTime -= Time.deltaTime;

        switch ((ResultState)CurrentStep)
        {
            case ResultState.SCORE: ScorePanelUpdate(); break;
            case ResultState.EXP: ExpPanelUpdate(); break;
        }
    }

    void Effect_Finish()
    {
        // Each item's end-of-effect callback advances the box index and starts a one-second wait
        // before the next box.
        CurrentBoxIndex++;
        RemainTime = 1f;
        Effect_state = false;
    }
    
    public void Btn_Ok_Event()
    {
        // Moves from SCORE to EXP, and from EXP to LOBBY.
        ChangeState((ResultState)(CurrentStep + 1));
    }
    public void Btn_retry_Event()
    {
        ChangeState(ResultState.RETRY);
    }
    public void Btn_Next_Event()
    {
        ChangeState(ResultState.NEXT);
    }

    public void Tab_Bg()
    {
        // An active retry button means the results have finished, so further taps do nothing.
        // Otherwise every tracked box is opened at once and the end buttons show.
        if (Btn_retry.gameObject.activeInHierarchy)
            return;

        for (int i = 0; i < regist_reward.Count; i++)
            regist_reward[i].Open_Reward();

        visibleButton();
    }

    public void OnSkip()
    {
        // The running phase uses and clears this flag. UserExp jumps to the final rank and exp,
        // BallExp finishes every monster in the same frame, and Reward opens all boxes. During the
        // score phase it stays set and carries into UserExp.
        mIsSkip = true;
    }

    public void visibleButton()
    {
        State = 2;
        // Clearing StartAnimation stops the Reward phase from starting any more boxes.
        StartAnimation = false;
        Btn_ok.gameObject.SetActive(true);

        if (Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            Btn_retry.gameObject.SetActive(true);
            Btn_next.gameObject.SetActive(true);
        }

        ButtonNextStep.gameObject.SetActive(false);
    }



    /// <summary>
    /// Restarts the star reveal from zero stars. mScoreState is not reset here, so it keeps
    /// whatever value it had.
    /// </summary>
    void InitializeScorePanel()
    {
        mAnimationStartTime = System.DateTime.Now;
        mAnimationTimer = 0.0f;
        mActiveStarCount = 0;
        ButtonNextStep.gameObject.SetActive(false);
    }

    void InitializeExpPanel()
    {
        mAnimationStartTime = System.DateTime.Now;
        Btn_ok.gameObject.SetActive(false);
        Btn_retry.gameObject.SetActive(false);
        Btn_next.gameObject.SetActive(false);
        ButtonNextStep.gameObject.SetActive(false);
        RemainTime = 0f;
        CurrentBoxIndex = 0;

        // Uses the exp band of the server's final level. The gauge first shows the final fill, and
        // the UserExp phase redraws it from the old values on the next frame.
        float ExpMin = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(Result_Data.user_level).min;
        float ExpMax = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(Result_Data.user_level).max;

        Get_User_Exp.text = (Result_Data.user_exp - UserDataManager.Exp.Value).ToString() ;
        ExpText.text = (ExpMax - Result_Data.user_exp).ToString();
        // Fraction of the band reached. Example: min 1000, max 2000, exp 1350 gives 0.35.
        ExpGauge.fillAmount = (Result_Data.user_exp - ExpMin) / (ExpMax - ExpMin);

        // The animation starts from the old rank and exp, kept here. The shared user data then
        // takes the server's values at once.
        mUserExp = UserDataManager.Exp.Value;
        mUserRank = UserDataManager.Level.Value;
        mOldUserRank = UserDataManager.Level.Value;

        UserDataManager.Level.Value = Result_Data.user_level;
        UserDataManager.Exp.Value = Result_Data.user_exp;

        mExpGaugeNowValue = UserDataManager.Exp.Value;

        mExpState = ExpState.UserExp;
        mIsLevelUp = false;
    }

    /// <summary>
    /// Star phase: one star every 0.4 s until mMaxActiveStarCount, then a 0.8 s pause. Example: two
    /// stars appear at 0.4 s and 0.8 s, and the phase ends at 1.6 s. Afterwards it opens the
    /// mission window if there is a new achievement, otherwise it goes to End.
    /// </summary>
    void ScorePanelUpdate()
    {
        switch (mScoreState)
        {
            case ScoreState.Star:
                {


                    mAnimationTimer += Time.deltaTime;

                    if (mMaxActiveStarCount <= mActiveStarCount)
                    {
                        if (mAnimationTimer >= mStarEndIntervalTime)
                        {
                            if (mIsNewAchievement)
                            {
                                mScoreState = ScoreState.Achievement;

                                MissionWindow.SetActive(true);
                            }
                            else
                            {
                                mScoreState = ScoreState.End;
                            }
                        }
                    }
                    else if (mAnimationTimer >= mStarAnimationTime)
                    {
                        mAnimationTimer = 0.0f;
                        // StarObject needs an entry for each revealed star, up to three.
                        StarObject[mActiveStarCount].SetActive(true);
                        StarObject[mActiveStarCount].GetComponent<Animator>().Play("prefab_ui_ingame_result_Star_01", 0, 0.0f);
                        ++mActiveStarCount;
                    }
                }
                break;

            // Waits here until CloseAchievementWindow sets End.
            case ScoreState.Achievement:
                break;
            case ScoreState.End:
                ButtonNextStep.gameObject.SetActive(true);
                break;
        }
    }

    void ExpPanelUpdate()
    {
        switch (mExpState)
        {
            case ExpState.UserExp:
                {
                    // Exp band of the rank shown so far; it is switched to the next band when that
                    // rank rises.
                    float min = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).min;
                    float max = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).max;
                    
                    int max_user_level = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_INGAME)["max_user_level"]);

                    if (mUserRank < max_user_level)
                    {
                        // Rank rises at most once per frame, and only while below the server's
                        // final level. Example: at rank 5 with max 1000, exp passing 1000 with
                        // final level 6 moves the display to rank 6 and its band.
                        mUserExp += mAddExpValue;
                        if (max <= mUserExp && mUserRank < Result_Data.user_level)
                        {
                            mIsLevelUp = true;
                            ++mUserRank;
                            min = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).min;
                            max = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).max;
                        }
                    }

                    // Skip jumps straight to the final rank and exp. It opens the rank-up dialog
                    // by comparing against the rank saved before the quest, since the mIsLevelUp
                    // flag may not be set yet.
                    if (mIsSkip)
                    {
                        mUserExp = Result_Data.user_exp;
                        mUserRank = Result_Data.user_level;
                        min = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).min;
                        max = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(mUserRank).max;

                        if (mOldUserRank < Result_Data.user_level)
                        {
                            RankUpDialog.gameObject.SetActive(true);
                            RankUpDialog.Open(mOldUserRank, mUserRank);

                            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);

                            mExpState = ExpState.RankUp;
                        }
                        else
                        {
                            mExpState = ExpState.BallExp;
                        }

                        mIsSkip = false;
                    }
                    else if(mUserExp >= Result_Data.user_exp || mUserRank >= max_user_level)
                    {
                        mUserExp = Result_Data.user_exp;
                        if (mIsLevelUp)
                        {
                            RankUpDialog.gameObject.SetActive(true);
                            RankUpDialog.Open(mOldUserRank, mUserRank);

                            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);

                            mExpState = ExpState.RankUp;
                        }
                        else
                        {
                            for (int i = 0; i < mPartyMonsterInfos.Length; ++i)
                            {
                                mIconList[i].SetLevel(mPartyMonsterInfos[i].NowLevel, false);
                            }

                            mExpState = ExpState.BallExp;
                        }
                    }

                    UserRankString.SetString(mUserRank.ToString());

                    // At the level cap the gauge is full and the remaining exp reads 0.
                    if (mUserRank >= max_user_level)
                    {
                        ExpText.text = "0";
                        ExpGauge.fillAmount = 1.0f;
                    }
                    else
                    {
                        // Remaining exp to the next rank, cut to a whole number for display.
                        ExpText.text = ((int)(max - mUserExp)).ToString();
                        ExpGauge.fillAmount = (mUserExp - min) / (max - min);
                    }
                }
                break;
            // Idle until CloseLevelUpWindow moves on to BallExp.
            case ExpState.RankUp:
                break;
            case ExpState.BallExp:
                {
                    // Each unfinished monster gains 1 exp per frame. Reaching Next_Exp raises the
                    // shown level with the icon's level-up effect.
                    bool isAnimationEnd = true;
                    for (int i = 0; i < mPartyMonsterInfos.Length; ++i)
                    {
                        if (mPartyMonsterInfos[i].IsAnimetionEnd) continue;

                        isAnimationEnd = false;

                        mPartyMonsterInfos[i].NowExp += mAddMonsterExpValue;

                        mPartyMonsterInfos[i].MonsterInfo.Set_Level_N_Exp(mPartyMonsterInfos[i].NowLevel, (int)mPartyMonsterInfos[i].NowExp);
                        if (mPartyMonsterInfos[i].NowExp >= mPartyMonsterInfos[i].MonsterInfo.Next_Exp)
                        {
                            mPartyMonsterInfos[i].NowLevel++;
                            mIconList[i].SetLevel(mPartyMonsterInfos[i].NowLevel, true);
                        }

                        // A monster finishes when it reaches the server's exp or skip is set. It
                        // then snaps to the server's level and exp; its icon shows the effect only
                        // if that level differs from StartLevel.
                        if (mPartyMonsterInfos[i].NowExp >= Result_Data.ball_info[i].exp || mIsSkip)
                        {
                            mPartyMonsterInfos[i].NowExp = Result_Data.ball_info[i].exp;

                            mPartyMonsterInfos[i].MonsterInfo.Set_Level_N_Exp(Result_Data.ball_info[i].level,
                                (int)Result_Data.ball_info[i].exp);

                            mPartyMonsterInfos[i].IsAnimetionEnd = true;
                            mIconList[i].SetLevel(Result_Data.ball_info[i].level, Result_Data.ball_info[i].level != mPartyMonsterInfos[i].StartLevel);
                        }

                        mPartyMonsterInfos[i].GaugeImage.fillAmount = mPartyMonsterInfos[i].MonsterInfo.Next_ExpBar_Vale();
                    }

                    // Once every monster is done, the Reward phase starts. The skip flag is
                    // cleared so a skip used here does not also open every box.
                    if (isAnimationEnd)
                    {
                        mExpState = ExpState.Reward;
                        StartAnimation = true;
                        mIsSkip = false;
                    }
                }
                break;
            case ExpState.Reward:
                {
                    // Waits until the one-second gap has passed, animation is on, and no box
                    // effect is playing. The first box starts at once, since RemainTime was set to
                    // 0 when the exp panel began.
                    if (0f < RemainTime || !StartAnimation || Effect_state) return;

                    
                    if (mIsSkip)
                    {
                        // Skip opens every box through Tab_Bg, which also shows the buttons.
                        // Setting Effect_state keeps this phase from starting another box.
                        Tab_Bg();
                        mIsSkip = false;
                        Effect_state = true;
                        return;
                    }

                    // Every tracked box has played, so the end buttons show.
                    if (CurrentBoxIndex >= regist_reward.Count)
                    {
                        visibleButton();
                        return;
                    }
                    
                    // Effect_state stays true until this item's effect ends and Effect_Finish
                    // clears it.
                    regist_reward[CurrentBoxIndex].Start_Effect();
                    Effect_state = true;
                }
                break;

            default: break;
        }
    }
}
