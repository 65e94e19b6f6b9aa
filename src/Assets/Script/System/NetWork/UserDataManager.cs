/*
 * Holds the logged-in player's state as statics: observable currencies and profile fields, plus
 * the collections of balls, equipment, materials, use items, parties and friends. Set_User_Data
 * rebuilds this from the login UserBase, clearing each collection before refilling it. Get_Reward
 * and Get_Wallet apply gains and spends between full loads. Instance members hold buffs, badge
 * counts, the last gacha result and an achievement string, and the stage helpers check clear
 * records against the stage master table.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class UserDataManager : Singletone<UserDataManager>
{
    /// <summary>
    /// Reward type codes for balls, equipment and use items. Get_Reward checks these before it
    /// treats a type as a COST_TYPE.
    /// </summary>
    const int COST_BALL = 8;
    const int COST_EQUIP = 9;
    const int COST_USEITEM = 10;

    public static ObservableValue<int> Coin = new ObservableValue<int>();
    public static ObservableValue<int> GoldenBall = new ObservableValue<int>();
    public static ObservableValue<int> GiftGoldenBall = new ObservableValue<int>();
    public static ObservableValue<int> MonpinPoint = new ObservableValue<int>();
    public static ObservableValue<int> Stemina = new ObservableValue<int>();
    public static ObservableValue<int> MaxStemina = new ObservableValue<int>();
    public static ObservableValue<DateTime> LastChargeTime = new ObservableValue<DateTime>();
    public static ObservableValue<string> LeftChargeTime = new ObservableValue<string>(string.Empty);
    public static ObservableValue<int> Level = new ObservableValue<int>();
    public static ObservableValue<int> Exp = new ObservableValue<int>();
    public static ObservableValue<string> Name = new ObservableValue<string>(string.Empty);
    public static ObservableValue<string> Comment = new ObservableValue<string>(string.Empty);
    public static ObservableValue<string> userid = new ObservableValue<string>(string.Empty);
    public static ObservableValue<string> nativetagname = new ObservableValue<string>(string.Empty);
    public static ObservableValue<string> GameKey = new ObservableValue<string>(string.Empty);
    public static ObservableValue<string> FieldLevelID = new ObservableValue<string>(string.Empty);
    public static ObservableValue<int> TutorialStepIndex = new ObservableValue<int>();

    public static ulong UserIndex;
    public static string UUID;
    public static string sharedSecurityKey;
    public static string nativeSessionId;
    public static DateTime User_Nickname_Time;
    public static bool User_Regist_Birth;
    public static int Shop_Index;
    public static List<JSONNode> login_Attend = new List<JSONNode>();
    public static Dictionary<int, RStage_Result_Info> stage_clearinfo = new Dictionary<int, RStage_Result_Info>();
    /// <summary>
    /// Both limits start at 0 until Set_User_Data supplies them.
    /// </summary>
    public static Dictionary<MAX_COUNT, int> user_max_count = new Dictionary<MAX_COUNT, int> { { MAX_COUNT.MAX_EQUIP, 0 }, { MAX_COUNT.MAX_FRIEND, 0 } };

    public static GameConfig GameConfigData = new GameConfig();
    public static MonsterInfoData MonsterInfos = new MonsterInfoData();
    public static ItemInfoData ItemInfos = new ItemInfoData();
    public static EquipInfoData EquipInfos = new EquipInfoData();
    public static MaterialInfoData MaterialInfos = new MaterialInfoData();
    public static UseItemInfoData UseItemInfos = new UseItemInfoData();
    public static PartyInfoData PartyData = new PartyInfoData();
    public static FriendInfoData FriendInfos = new FriendInfoData();

    List<RUserBuff> _buffs = new List<RUserBuff>();
    Dictionary<NEWCOUNT_TYPE, int> _newCounts = new Dictionary<NEWCOUNT_TYPE, int>();
    List<RReward> _gachaInfo;
    string _resultAchivement = string.Empty;

    public void Set_User_Data(UserBase user)
    {
        UserIndex = user.user_idx;
        userid.Value = user.user_id;
        Name.Value = user.nick_name;
        Comment.Value = user.comment;
        nativetagname.Value = user.nativeUserId;
        User_Nickname_Time = user.nick_name_date;
        User_Regist_Birth = user.isBirthDayRegister != 0;
        login_Attend = user.login_Attend ?? new List<JSONNode>();

        SingletoneMonobehaviour<TimeManager>.Instance.Set_ServerTime(user.server_time);

        Level.Value = user.level;
        Exp.Value = user.exp;
        Coin.Value = user.coin;
        GoldenBall.Value = user.golden_ball;
        GiftGoldenBall.Value = user.bonus_golden_ball;
        MonpinPoint.Value = user.monpin_point;
        MaxStemina.Value = user.max_action_force;
        LastChargeTime.Value = user.last_charge_time;
        // MaxStemina is set here and again, with the same value, by Set_MaxCount below.
        Stemina.Value = user.action_force;
        TutorialStepIndex.Value = user.tutorialStep;

        Set_MaxCount(user.max_friend, user.max_action_force);
        Set_Max_EquipCount(user.max_equip);

        // Each collection is cleared before it is refilled, so records absent from the login data
        // disappear locally. Add also drops repeated keys, so the last record wins.
        ItemInfos.Clear();
        foreach (REquipInfo equip in user.tbl_equip)
            ItemInfos.Add(new ItemInfo(equip));

        MonsterInfos.Clear();
        foreach (RBallInfo ball in user.tbl_user_ball)
            MonsterInfos.Add(new MonsterInfo(ball, MonsterInfo.TYPE.MY_BALL));

        PartyData.Clear();
        // SetParty raises OnChangeEvent once for each deck during this load.
        foreach (RBallDeck deck in user.tbl_user_ball_deck)
            PartyData.SetParty(deck.deck_idx, new List<ulong> { deck.ball_idx1, deck.ball_idx2, deck.ball_idx3 });

        MaterialInfos.Clear();
        foreach (RMaterial material in user.tbl_user_victim)
            MaterialInfos.Add(new MyMaterial(material.victim_id, material.amount));

        UseItemInfos.Clear();
        // The COST_USEITEM code also serves as the type in each TypeIdCount.
        foreach (RUseItem item in user.tbl_user_item)
            UseItemInfos.Add(new TypeIdCount(COST_USEITEM, item.item_id, item.amount));

        // Copies the list, so later Use_Item edits leave the login data's list untouched.
        _buffs = new List<RUserBuff>(user.tbl_user_use_item);

        // The records are keyed by stage id, so a repeated stage keeps its last record.
        stage_clearinfo.Clear();
        foreach (RStage_Result_Info stage in user.tbl_user_stage)
            Add_Clear_StageInfo(stage);
    }

    public void Refresh()
    {
        Stemina.Refresh();
        MaxStemina.Refresh();
        LeftChargeTime.Refresh();
        Coin.Refresh();
        GoldenBall.Refresh();
        GiftGoldenBall.Refresh();
        Exp.Refresh();
        Name.Refresh();
        Level.Refresh();
    }

    /// <summary>
    /// Fills the bar between the level's min and max exp: min 100, max 300 and exp 250 give 0.75. A
    /// missing row or an empty range shows a full bar.
    /// </summary>
    public float Next_ExpBar_Vale()
    {
        static_user_exp_item data = Singletone<DataTableManager>.Instance.user_exp_table_DataTable.GetData(Level.Value);

        if (data == null || data.max <= data.min)
            return 1f;

        return Mathf.Clamp01((float)(Exp.Value - data.min) / (data.max - data.min));
    }

    /// <summary>
    /// Counts as done only when the stored step is above every step_id in the master table, so a
    /// step equal to any listed id is still in progress. An empty table counts as done.
    /// </summary>
    public bool IsTutorialDone()
    {
        foreach (static_tutorial_master_item item in Singletone<DataTableManager>.Instance.tutorial_master_DataTable.List)
        {
            if (item.step_id >= TutorialStepIndex.Value)
                return false;
        }
        return true;
    }

    public void Set_MaxCount(int maxFriend, int maxStamina)
    {
        // maxStamina goes to the observable MaxStemina and not into user_max_count.
        user_max_count[MAX_COUNT.MAX_FRIEND] = maxFriend;
        MaxStemina.Value = maxStamina;
    }

    public void Set_Max_EquipCount(int maxEquip)
    {
        user_max_count[MAX_COUNT.MAX_EQUIP] = maxEquip;
    }

    public int Get_NewCount(NEWCOUNT_TYPE type)
    {
        int count;
        // Types that were never set report 0.
        return _newCounts.TryGetValue(type, out count) ? count : 0;
    }

    public void Set_NewCount(NEWCOUNT_TYPE type, int count)
    {
        _newCounts[type] = count;
    }

    public void Set_NewCount(getTotalLobbyCallPage page)
    {
        Set_NewCount(NEWCOUNT_TYPE.MONPINPOINT, page.monpin_count);
        Set_NewCount(NEWCOUNT_TYPE.MAILBOX, page.new_mailbox);
        Set_NewCount(NEWCOUNT_TYPE.ACHIEVEMENT, page.new_achievement);
        Set_NewCount(NEWCOUNT_TYPE.WEEKACHIEVEMENT, page.new_week_achievement);
        Set_NewCount(NEWCOUNT_TYPE.REQUEST_FRIEND, page.new_request_friend);
        Set_NewCount(NEWCOUNT_TYPE.ADVENTURE_COMPLATE, page.new_adventure_complate);
        Set_NewCount(NEWCOUNT_TYPE.EVENT_GACHA, page.new_event_gacha);
        Set_NewCount(NEWCOUNT_TYPE.EVENT_QUEST, page.new_event_quest);
        Set_NewCount(NEWCOUNT_TYPE.EVENT_DUNGEON, page.new_event_dungeon);
    }

    public string Result_Achivement
    {
        get { return _resultAchivement; }
    }

    public void Set_Result_Achivement(string achievementEnd)
    {
        _resultAchivement = achievementEnd ?? string.Empty;
    }

    /// <summary>
    /// Applies one reward locally. COST_BALL, COST_EQUIP and COST_USEITEM add a ball, an equipment
    /// item or use item count and then return. Any other type is cast to COST_TYPE for currencies
    /// and materials, and types with no case change nothing.
    /// </summary>
    public void Get_Reward(RReward reward)
    {
        switch (reward.type)
        {
            case COST_BALL:
                RBallInfo ball = new RBallInfo();
                ball.ball_key = reward.key;
                ball.ball_id = reward.id;
                // A reward ball starts at level 1 with the reward's stats. reward.sp is not used,
                // because the MonsterInfo constructor takes sp from the static row.
                ball.level = 1;
                ball.att = reward.atk;
                ball.hp = reward.hp;
                ball.luck = reward.luck;
                ball.speed = reward.speed;
                ball.def = reward.def;
                MonsterInfo info = new MonsterInfo(ball, MonsterInfo.TYPE.MY_BALL);
                info.is_new = true;
                MonsterInfos.Add(info);
                // Each new ball raises the NEWBALL badge by one.
                Set_NewCount(NEWCOUNT_TYPE.NEWBALL, Get_NewCount(NEWCOUNT_TYPE.NEWBALL) + 1);
                return;
            case COST_EQUIP:
                REquipInfo equip = new REquipInfo(reward.key, reward.id, 1);
                equip.atk = reward.atk;
                equip.hp = reward.hp;
                equip.sp = reward.sp;
                equip.luck = reward.luck;
                equip.speed = reward.speed;
                equip.def = reward.def;
                ItemInfo item = new ItemInfo(equip);
                item.is_new = true;
                ItemInfos.Add(item);
                Set_NewCount(NEWCOUNT_TYPE.NEWEITEM, Get_NewCount(NEWCOUNT_TYPE.NEWEITEM) + 1);
                return;
            case COST_USEITEM:
                // Passes the held count plus the reward as the new count: held 3 and reward 2 give
                // 5.
                UseItemInfos.Add(new TypeIdCount(COST_USEITEM, reward.id, UseItemInfos.GetData(COST_USEITEM, reward.id) + reward.amount));
                return;
        }

        switch ((COST_TYPE)reward.type)
        {
            case COST_TYPE.COIN:
                Coin.Value += reward.amount;
                break;
            case COST_TYPE.GOLDEN_BALL:
                // Golden ball rewards go to the gift balance, not to GoldenBall.
                GiftGoldenBall.Value += reward.amount;
                break;
            case COST_TYPE.MONPIN_POINT:
                MonpinPoint.Value += reward.amount;
                break;
            case COST_TYPE.STAMINA:
                Stemina.Value += reward.amount;
                break;
            case COST_TYPE.MATERIAL:
                MyMaterial material = MaterialInfos.GetData(reward.id);
                // MaterialInfos.Add only overwrites the count of an existing entry, so the total
                // is computed first: 4 held plus 3 stores 7.
                MaterialInfos.Add(new MyMaterial(reward.id, (material == null ? 0 : material.Victim_Count.Value) + reward.amount));
                Set_NewCount(NEWCOUNT_TYPE.NEWMATERIAL, Get_NewCount(NEWCOUNT_TYPE.NEWMATERIAL) + 1);
                break;
        }
    }

    public void Get_Wallet(COST_TYPE type, int amount, int bonusGoldenBall)
    {
        switch (type)
        {
            case COST_TYPE.GOLDEN_BALL:
                // The bonus balance from the server replaces the gift value, and only what the
                // gift drop did not cover comes off GoldenBall. For example, gift 5, amount 8 and
                // bonus 0 give fromGift 5, so gift becomes 0 and GoldenBall falls by 3.
                int fromGift = GiftGoldenBall.Value - bonusGoldenBall;
                GiftGoldenBall.Value = bonusGoldenBall;
                GoldenBall.Value -= amount - fromGift;
                break;
            case COST_TYPE.COIN:
                Coin.Value -= amount;
                break;
            case COST_TYPE.MONPIN_POINT:
                MonpinPoint.Value -= amount;
                break;
            case COST_TYPE.STAMINA:
                Stemina.Value -= amount;
                break;
        }
    }

    public void Use_Item(useItemPage page)
    {
        RUserBuff buff = new RUserBuff();
        buff.status_type = page.status_type;
        buff.time = page.time;
        buff.value = page.value;

        // Keeps one buff per status type: using an item replaces any existing buff of that type.
        _buffs.RemoveAll(b => b.status_type == page.status_type);
        _buffs.Add(buff);
    }

    public List<RReward> Get_Gacha_Info()
    {
        return _gachaInfo;
    }

    public void Set_Gacha_Info(List<RReward> rewards)
    {
        // Stores the reference as given; Get_Gacha_Info returns null until this has been called.
        _gachaInfo = rewards;
    }

    public void Add_Clear_StageInfo(RStage_Result_Info info)
    {
        stage_clearinfo[info.stage_id] = info;
    }

    public bool IsClearStage(int stageId)
    {
        return stage_clearinfo.ContainsKey(stageId);
    }

    /// <summary>
    /// True when stageId is cleared, or when any stage whose next_stage_id contains it is cleared.
    /// Otherwise it is true only when none of those predecessors has difficultyId, as for a stage
    /// with no predecessors at all.
    /// </summary>
    public bool Check_Last_Stage_Clear(int stageId, int difficultyId)
    {
        if (IsClearStage(stageId))
            return true;

        bool isFirst = true;
        foreach (static_stage_item stage in Singletone<DataTableManager>.Instance.stage_master_DataTable.List)
        {
            if (stage.next_stage_id == null || !stage.next_stage_id.Contains(stageId))
                continue;

            if (IsClearStage(stage.stage_id))
                return true;

            if (stage.difficulty_id == difficultyId)
                isFirst = false;
        }
        return isFirst;
    }

    /// <summary>
    /// True when any stage with this zone and difficulty passes Check_Last_Stage_Clear; an unknown
    /// zone or an empty table gives false.
    /// </summary>
    public bool Check_Last_Zone_Clear(int zoneId, int difficultyId)
    {
        foreach (static_stage_item stage in Singletone<DataTableManager>.Instance.stage_master_DataTable.List)
        {
            if (stage.zone_id == zoneId && stage.difficulty_id == difficultyId && Check_Last_Stage_Clear(stage.stage_id, difficultyId))
                return true;
        }
        return false;
    }
}
