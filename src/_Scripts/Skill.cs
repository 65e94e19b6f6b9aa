/// <summary>
/// Keeps a registry of live BaseSkill controllers keyed by caster and skill index, and exposes it
/// through the static instance that Awake sets. playSkill reuses a registered buff skill or creates
/// a new one, which takes its ordinal index from per-caster-type counters. onCreateSkill and
/// onRemoveSkill add and drop registry entries, and adding also advances those counters. updateStat
/// passes stat values through every registered buff skill, and processBarrier finds a barrier
/// effect for a unit and spends one of its hits. The static helpers use instance without a null
/// check, so this component must be awake first.
/// </summary>
public class Skill : UnityEngine.MonoBehaviour
{
    #region delegate tempalte
    /// <summary>
    /// BaseEffect and EffectGimmick call these handlers and discard the bool they return.
    /// </summary>
    public delegate bool DelegateEvent();
    public delegate bool DelegateEvent<T>(T param);
    #endregion

    #region public property
    public const int passiveSkillIndex = 0;
	public const int passiveSkillIndex_second = 0;
	public const int leaderPassiveSkillIndex = 0;
	public const int fieldSkillIndex = 0;
    public const int BURST_SKILL_INDEX = 70001;
    public const int FIELD_SKILL_LEVEL = 0;
    public const int PASSIVE_SKILL_LEVEL = 0;
    public const int BURST_SKILL_LEVEL = 0;
    #endregion

    #region Property
    /// <summary>
    /// Count of registered ball and monster skills; insertElement raises them, and getSkillIndex
    /// reads them as the index for the next skill.
    /// </summary>
    private int skillIndexBall;
    private int skillIndexMonster;
    public int activeSkillIndex { get; set; }
    #endregion

    #region Field
    /// <summary>
    /// Lookups scan the entries and compare keys with == or != instead of using the dictionary's
    /// hash lookup.
    /// </summary>
    private System.Collections.Generic.Dictionary<Tuple<BaseUnit, int>, BaseSkill> dictionarySkillElemnets = new System.Collections.Generic.Dictionary<Tuple<BaseUnit, int>, BaseSkill>();
    #endregion

    #region Management
    private void Awake()
    {
        instance                = this;
        skillIndexBall          = 0;
        skillIndexMonster       = 0;
        activeSkillIndex        = 0;
    }
	
	private void OnDestrory()
    {
        instance                = null;
    }

    /// <summary>
    /// Returns null for an index of 0 or below, or for an index with no data-table row.
    /// </summary>
    private BaseSkill createSkill(BaseUnit casterUnit, int index, int level)
    {
        BaseSkill baseSkill = null;
        if(0 >= index)
        {
            return baseSkill;
        }

        Element element     = new Element(casterUnit, index, level);
        if(null == element.skillElement) { return baseSkill; }

        element.parent      = this.transform;
        // The constructor set index to the data-table index, which stays in key; here index is
        // replaced by the ordinal count. After two ball skills are registered, the next ball skill
        // gets index 2.
        element.index       = getSkillIndex(element);
        baseSkill           = BaseSkill.createSkill(element);
        return baseSkill;
    }
    
    /// <summary>
    /// Non-buff indices always return null, so playSkill creates a fresh controller for them on
    /// each call and pauseSkill ignores them.
    /// </summary>
    private BaseSkill getSkill(Tuple<BaseUnit, int> key)
    {
        BaseSkill skill     = null;
        if(false == isBuff(key.Second))
        {
            return skill;
        }
        
        foreach(System.Collections.Generic.KeyValuePair<Tuple<BaseUnit, int>, BaseSkill> data in dictionarySkillElemnets)
        {
            if(data.Key != key) { continue; }
            skill = data.Value;
            break;
        }
        return skill;
    }
    
    /// <summary>
    /// Casters that are neither ball nor monster get index 0.
    /// </summary>
    private int getSkillIndex(Element element)
    {
        int result = 0;
        if(null == element) { return result; }
        
        switch (element.casterType)
        {
            case UnitType.BALL:    result = skillIndexBall;       break;
            case UnitType.MONSTER: result = skillIndexMonster;    break;
        }
        
        return result;
    }
    #endregion

    #region Public Active Skill
    /// <summary>
    /// Returns false only when no registered controller exists and none could be created.
    /// </summary>
    public bool playSkill(BaseUnit casterUnit, int skillIndex, int level)
    {
        bool result        = false;
        BaseSkill baseSkill     = getSkill(createKey(casterUnit, skillIndex));
        if (null == baseSkill)
        {
            baseSkill = createSkill(casterUnit, skillIndex, level);
        }
        
        if(null == baseSkill) { return result; }
        
        baseSkill.play();
        result = true;
        return result;
    }
    
    public void pauseSkill(BaseUnit casterUnit, int skillIndex)
    {
        BaseSkill baseSkill     = getSkill(createKey(casterUnit, skillIndex));
        if(null == baseSkill) { return; }

        baseSkill.pause();
    }
    #endregion
    
    #region Public Passive Skill
    /// <summary>
    /// Uses level 0 for all passive skills. After the caster's own passive, each equipped buff
    /// skill is created, and the leader passive is added for leaders and helpers. Returns true for
    /// any non-null caster.
    /// </summary>
    public bool createPassiveSkill(Ball casterUnit)
    {
        bool result     = false;
        int level       = 0;
        
        if(null == casterUnit) { return result; }
        
        BaseSkill skill = createSkill(casterUnit, casterUnit.passiveSkillIndex, level);
        
        if (null != skill) { pauseSkill(casterUnit, casterUnit.passiveSkillIndex); }
        
        for(int nIndex = 0; nIndex < casterUnit.MonsterInfo.equip_slot.Equip_Count; nIndex++)
        {
            int skillIndex  = casterUnit.MonsterInfo.equip_slot.getEquipSkillIndex(nIndex);
            // An index of 0 marks an empty slot, and non-buff skills are skipped.
            if (0 == skillIndex || false == isBuff(skillIndex)) { continue; }
            
            skill           = createSkill(casterUnit, skillIndex, level);
            if (null != skill) { pauseSkill(casterUnit, casterUnit.passiveSkillIndex); }
        }
        
        if(casterUnit.BallController.isLeader || casterUnit.BallController.IsHealper)
        {
            createSkill(casterUnit, casterUnit.leaderPassiveSkillIndex, level);
        }
        
        result         = true;
        return result;
    }
    #endregion
    
    #region Public Process Effect
    /// <summary>
    /// Scans every registered skill and stops at the first barrier buff that has an effect suited
    /// to this unit. Returns false when there is none or when that effect is not an
    /// EffectGimmickBarrier.
    /// </summary>
    public bool processBarrier(BaseUnit casterUnit)
    {
        bool result             = false;
        BaseEffect effect        = null;

        foreach (System.Collections.Generic.KeyValuePair<Tuple<BaseUnit, int>, BaseSkill> data in Skill.instance.dictionarySkillElemnets)
        {
            BaseSkill skillController = data.Value;
            if (null == skillController || null == skillController.buffElement) { continue; }
            if (false == skillController.buffElement.isBarier()) { continue; }
            effect  = skillController.getEffectToSuitableUnit(casterUnit);
            if(null == effect) { continue; }
            break;
        }

        if (null == effect || (false == (effect is EffectGimmickBarrier))) { return result; }
        ((EffectGimmickBarrier)effect).onHitTarget();
        result = true;
        return result;
    }
    #endregion
    
    public class Element
    {
        #region Constructor
        /// <summary>
        /// Returns early when the index has no data row, which leaves the rest at defaults;
        /// createSkill checks skillElement for that. casterUnit must not be null, since its
        /// unitType is read.
        /// </summary>
        public Element(BaseUnit casterUnit, int skillIndex, int skillLevel)
        {
            skillElement       = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(skillIndex);
            if(null == skillElement) { return; }
            
            index               = skillIndex;
            this.skillLevel     = skillLevel;
            this.casterUnit     = casterUnit;
            this.casterType     = this.casterUnit.unitType;
            typeSkill          = skillElement.type;
            destoryTime         = skillElement.getDestoryTime(this.skillLevel);
            controller      = null;
            key                 = createKey(casterUnit, index);
        }
        #endregion
        
        #region Property
        public int index { get; set; }
        public int skillLevel { get; set; }
        public UnityEngine.Transform parent { get; set; }
        public TypeSkill typeSkill { get; private set; }
        public UnitType casterType { get; private set; }
        public BaseUnit casterUnit { get; private set; }
        public BaseSkill controller { get; set; }
        public static_skill_element_item skillElement { get; private set; }
        public float destoryTime { get; private set; }
        public Tuple<BaseUnit, int> key { get; set; }
        #endregion
        
        #region Private Method
        /// <summary>
        /// A Ball caster supplies its monster level; monsters and other types use 1.
        /// </summary>
        private int getLevel()
        {
            int level = 1;
            switch(casterType)
            {
                case UnitType.BALL:
                    if(!(casterUnit is Ball)) { break; }
                    Ball ball = (Ball)casterUnit;
                    level = ball.MonsterInfo.level.Value;
                    break;
                    
                case UnitType.MONSTER:
                    break;
            }
            return level;
        }
        #endregion
        
        #region Public Method
        /// <summary>
        /// Listed buff and debuff types always report 0. Others read the count from the data table
        /// at getLevel, so a monster caster asks for level 1.
        /// </summary>
        public int getEffectCount()
        {
            int value = 0;
            switch (skillElement.type_detail)
            {
                case SkillDetailType.BUF_INCREASE_ATTACK:
                case SkillDetailType.BUF_INCREASE_DEFENCE:
                case SkillDetailType.BUF_INCREASE_ELEMETAL_BONUS:
                case SkillDetailType.BUF_INCREASE_SKILL_STAT_RATE:
                case SkillDetailType.BUF_INCREASE_LUCK:
                case SkillDetailType.BUF_INCREASE_SKILL_POINT:
                case SkillDetailType.BUF_INCREASE_SPEED:
                case SkillDetailType.BUF_INCREASE_COIN_GAIN:
                case SkillDetailType.BUF_INCREASE_MAX_HP:
                case SkillDetailType.BUF_INCREASE_GEAR_DROP_RATE:
                case SkillDetailType.BUF_INCREASE_ITEM_DROP_RATE:
                case SkillDetailType.BUF_INCREASE_MATERIAL_DROP_RATE:
                case (SkillDetailType.BUF_DECREASE_DAMAGE):
                case SkillDetailType.BUF_DRAIN:
                case SkillDetailType.BUF_INVINCIBLE:
                case (SkillDetailType.BUF_ESHOCK):
                case (SkillDetailType.BUF_FREEZE):
                case (SkillDetailType.BUF_POISON):                    
                case (SkillDetailType.BUF_SCORE):
                case SkillDetailType.DEBUF_DECREASE_ATTACK:
                case SkillDetailType.DEBUF_DECREASE_DEFENCE:
                case SkillDetailType.DEBUF_DECREASE_ELEMETAL_BONUS:
                case SkillDetailType.DEBUF_DECREASE_SKILL_STAT_RATE:
                case SkillDetailType.DEBUF_DECREASE_LUCK:
                case SkillDetailType.DEBUF_DECREASE_SKILL_POINT:
                case SkillDetailType.DEBUF_DECREASE_SPEED:
                case SkillDetailType.DEBUF_DECREASE_COIN_GAIN:
                case SkillDetailType.DEBUF_DECREASE_MAX_HP:
                case SkillDetailType.DEBUF_DECREASE_GEAR_DROP_RATE:
                case SkillDetailType.DEBUF_DECREASE_ITEM_DROP_RATE:
                case SkillDetailType.DEBUF_DECREASE_MATERIAL_DROP_RATE:
                case (SkillDetailType.DEBUF_INCREASE_DAMAGE):
                case (SkillDetailType.DEBUF_ESHOCK):
                case (SkillDetailType.DEBUF_FREEZE):
                case (SkillDetailType.DEBUF_POISON):
                break;
                default:    value = skillElement.getEffectCount(getLevel());    break;
            }
            return value;
        }
        #endregion
    }
    
    #region Skill Addons

    #region Skill Event
    public static void onCreateSkill(Element element)
    {
        insertElement(element);
    }
    
    public static void onRemoveSkill(Element element)
    {
        removeElement(element);
    }
    #endregion

    public static Skill instance { get; private set; }

    #region private static
    /// <summary>
    /// Rejects null and keys already present. Only a successful insert advances the caster type's
    /// counter.
    /// </summary>
    private static bool insertElement(Element element)
    {
        bool result        = false;
        if(null == element || hasKey(element.key)) { return result; }
        instance.dictionarySkillElemnets.Add(element.key, element.controller);
        switch (element.casterType)
        {
            case UnitType.BALL:     instance.skillIndexBall     += 1;   break;
            case UnitType.MONSTER:  instance.skillIndexMonster  += 1;   break;
        }
        result = true;
        return result;
    }
    
    /// <summary>
    /// Returns true even when the key is absent, and false only for null. The counters are not
    /// lowered here, so ordinals keep growing.
    /// </summary>
    private static bool removeElement(Element element)
    {
        bool result        = true;
        if(null == element) { result = false; }
        else if(hasKey(element.key)) { instance.dictionarySkillElemnets.Remove(element.key); }
        return result;
    }
    
    /// <summary>
    /// Checks every entry without stopping early and compares keys with ==.
    /// </summary>
    private static bool hasKey(Tuple<BaseUnit, int> key)
    {
        bool result        = false;
        foreach(System.Collections.Generic.KeyValuePair<Tuple<BaseUnit, int>, BaseSkill> data in instance.dictionarySkillElemnets)
        {
            result         |= data.Key == key;
        }
        return result;
    }
    #endregion
    
    /// <summary>
    /// A null caster or an index of -1 gives a null key; other values always create a new Tuple.
    /// </summary>
    static public Tuple<BaseUnit, int> createKey(BaseUnit vaCasterUnit, int index)
    {
        Tuple<BaseUnit, int> result = null;
        if(null == vaCasterUnit || -1 == index) { return result; }
        result          = new Tuple<BaseUnit, int>(vaCasterUnit, index);
        return result;
    }
    
    /// <summary>
    /// Each registered buff skill may change the boxed value through ref, in dictionary order, so
    /// later skills see earlier changes. A null unit gets the input back unchanged.
    /// </summary>
    static public object updateStat(StatType statType, BaseUnit unit, object stat, BaseUnit comparisonTargetUnit = null)
    {
        object result       = stat;
        if(null == unit) { return result; }

        foreach(System.Collections.Generic.KeyValuePair<Tuple<BaseUnit, int>, BaseSkill> data in instance.dictionarySkillElemnets)
        {
            BaseSkill skill     = data.Value;
            if(null == skill || null == skill.buffElement) { continue; }
            skill.updateStatBySkill(statType, unit, ref result, comparisonTargetUnit);
        }
        return result;
    }
    
    /// <summary>
    /// Only buff indices change the value, and the result is cast back to int, so updateStatBySkill
    /// must leave a boxed int in place.
    /// </summary>
    static public int updateStat(StatType statType, int stat, int skillindex)
    {
        object result      = stat;
        if(true == isBuff(skillindex))
        {
            BaseSkill.updateStatBySkill(statType, ref result, skillindex);
        }

        return (int)result;
    }
    
    /// <summary>
    /// An index with no data row counts as not a buff.
    /// </summary>
    static public bool isBuff(int skillIndex)
    {
        bool result        = false;

        static_skill_element_item skill    = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(skillIndex);
        if(null == skill) { return result; }
        result             = skill.isBuff();

        return result;
    }
    #endregion
}
