/*
 * Represents one ball, owned or a friend's, with its static row from the ball master table, its
 * observable stats, boost levels and equipment slot. Server records go through the first
 * constructor, and the friend constructor converts through RBallInfo first. The other two
 * constructors build a ball from static data with base stats only. Boost upgrades add table values
 * to the matching stat and then record the new level.
 */
using System.Collections.Generic;

public class MonsterInfo
{
    public enum TYPE
    {
        MY_BALL,
        FRIEND_BALL,
    }

    public ulong Key;
    public static_ball_item Ball_Data;
    public TYPE is_friend;
    public bool is_new;
    public bool is_lock;
    public bool is_adventure;

    public ObservableValue<int> level = new ObservableValue<int>();
    public ObservableValue<int> exp = new ObservableValue<int>();
    public ObservableValue<int> att = new ObservableValue<int>();
    public ObservableValue<int> hp = new ObservableValue<int>();
    public ObservableValue<int> luck = new ObservableValue<int>();
    public ObservableValue<int> speed = new ObservableValue<int>();
    public ObservableValue<int> def = new ObservableValue<int>();
    public ObservableValue<int> sp = new ObservableValue<int>();
    public ObservableValue<int> limit_breakthrough = new ObservableValue<int>();
    public ObservableValue<int> skill_level = new ObservableValue<int>();
    public ObservableValue<int> select_skill_id = new ObservableValue<int>();

    public BoostInfo boostInfo;
    public EquipInfo equip_slot;

    public MonsterInfo(RBallInfo info, TYPE type)
    {
        Key = info.ball_key;
        is_friend = type;
        Ball_Data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(info.ball_id);

        level.Value = info.level;
        exp.Value = info.exp;
        att.Value = info.att;
        hp.Value = info.hp;
        luck.Value = info.luck;
        speed.Value = info.speed;
        def.Value = info.def;
        // Unlike the other stats, sp comes from the static row and not from the server record, and
        // it falls back to 0 when the ball id is missing from the table.
        sp.Value = Ball_Data == null ? 0 : Ball_Data.sp;
        limit_breakthrough.Value = info.limit_breakthrough;
        skill_level.Value = info.skill_level;
        select_skill_id.Value = info.select_skill_id;
        // Only the exact string "y" marks the ball as on an adventure.
        is_adventure = info.is_adventure == "y";

        boostInfo = new BoostInfo(Ball_Data);
        boostInfo.SetLevel(BALL_BOOST_TARGET.HP, info.BoostLevel_HP);
        boostInfo.SetLevel(BALL_BOOST_TARGET.ATTACK, info.BoostLevel_Attack);
        boostInfo.SetLevel(BALL_BOOST_TARGET.DEFENCE, info.BoostLevel_Defence);
        boostInfo.SetLevel(BALL_BOOST_TARGET.TECH, info.BoostLevel_Tech);
        boostInfo.SetLevel(BALL_BOOST_TARGET.LUCK, info.BoostLevel_Luck);

        equip_slot = new EquipInfo(info.equip_slot);
    }

    public MonsterInfo(RFriendInfo info) : this(new RBallInfo(info), TYPE.FRIEND_BALL)
    {
        // Runs after the chained constructor, so the friend's selected skill overwrites whatever
        // the converted RBallInfo carried.
        select_skill_id.Value = info.select_skill_id;
    }

    /// <summary>
    /// Builds a ball with Key left at 0 from static data. data must not be null, because
    /// Set_Base_Status reads its fields.
    /// </summary>
    public MonsterInfo(static_ball_item data, int ballLevel)
    {
        Ball_Data = data;
        Set_Base_Status(ballLevel);
        boostInfo = new BoostInfo(Ball_Data);
        equip_slot = new EquipInfo(null);
    }

    public MonsterInfo(ulong key, int ballId, int ballLevel, bool isNew)
    {
        Key = key;
        is_new = isNew;
        Ball_Data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(ballId);
        Set_Base_Status(ballLevel);
        boostInfo = new BoostInfo(Ball_Data);
        equip_slot = new EquipInfo(null);
    }

    /// <summary>
    /// The stats come straight from the static row whatever ballLevel is; ballLevel only sets
    /// level. exp is not set here, and the skill level starts at 1.
    /// </summary>
    void Set_Base_Status(int ballLevel)
    {
        level.Value = ballLevel;
        att.Value = Ball_Data.atk;
        hp.Value = Ball_Data.hp;
        luck.Value = Ball_Data.luck;
        speed.Value = Ball_Data.speed;
        def.Value = Ball_Data.def;
        sp.Value = Ball_Data.sp;
        skill_level.Value = 1;
        select_skill_id.Value = Ball_Data.active_skill_id;
    }

    public int Next_Exp
    {
        get { return Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(Ball_Data.rarity_id, level.Value); }
    }

    /// <summary>
    /// Gives the exp bar fill in 0..1 as progress from the previous level's threshold to the
    /// current one. For example, thresholds of 100 at level 2 and 250 at level 3 with exp 175 at
    /// level 3 give (175-100)/(250-100) = 0.5.
    /// </summary>
    public float Next_ExpBar_Vale()
    {
        if (level.Value >= Ball_Data.max_level)
            return 1f;

        ball_exp_table_DataTable table = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable;
        int prev = level.Value > 1 ? table.Get_Exp(Ball_Data.rarity_id, level.Value - 1) : 0;
        int next = Next_Exp;

        // A flat or falling table would divide by zero or by a negative number, so it shows a full
        // bar instead.
        if (next <= prev)
            return 1f;

        return UnityEngine.Mathf.Clamp01((float)(exp.Value - prev) / (next - prev));
    }

    public static_synthesis_item synthesis_Data
    {
        get { return Singletone<DataTableManager>.Instance.synthesis_table_DataTable.GetData(1, Ball_Data.rarity_id, Ball_Data.elemental_id); }
    }

    public void Set_Level_N_Exp(int ballLevel, int ballExp)
    {
        level.Value = ballLevel;
        exp.Value = ballExp;
    }

    public void Set_Equip(string equipSlot)
    {
        equip_slot = new EquipInfo(equipSlot);
    }

    public void Set_Skill(int skillLevel)
    {
        skill_level.Value = skillLevel;
    }

    public void Set_Limite(int limit)
    {
        limit_breakthrough.Value = limit;
    }

    public void Set_Adventure(bool adventure)
    {
        is_adventure = adventure;
    }

    public bool CanBoost(BALL_BOOST_TARGET target)
    {
        return !boostInfo.IsBoostMax(target);
    }

    public void UpdateBoostLevel(BALL_BOOST_TARGET target, int boostLevel)
    {
        ball_boost_DataTable table = Singletone<DataTableManager>.Instance.ball_boost_DataTable;
        ObservableValue<int> stat = Get_Boost_Stat(target);

        // Adds the table value for each level above the stored one up to boostLevel: stored 2 and
        // target 4 add the values for levels 3 and 4. A target at or below the stored level adds
        // nothing but still overwrites the stored level.
        for (int i = boostInfo.GetLevel(target) + 1; i <= boostLevel; ++i)
            stat.Value += table.GetBoostValue(target, i);

        boostInfo.SetLevel(target, boostLevel);
    }

    ObservableValue<int> Get_Boost_Stat(BALL_BOOST_TARGET target)
    {
        switch (target)
        {
            case BALL_BOOST_TARGET.HP: return hp;
            case BALL_BOOST_TARGET.ATTACK: return att;
            case BALL_BOOST_TARGET.DEFENCE: return def;
            // TECH raises sp, and any target not listed, LUCK included, raises luck.
            case BALL_BOOST_TARGET.TECH: return sp;
            default: return luck;
        }
    }

    /// <summary>
    /// Calls Refresh on the eight stat values; limit_breakthrough, skill_level and select_skill_id
    /// are left out.
    /// </summary>
    public void Refresh_Value()
    {
        level.Refresh();
        exp.Refresh();
        att.Refresh();
        hp.Refresh();
        luck.Refresh();
        speed.Refresh();
        def.Refresh();
        sp.Refresh();
    }
}
