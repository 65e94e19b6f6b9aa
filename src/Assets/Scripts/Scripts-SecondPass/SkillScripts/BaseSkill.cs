/*
 * Runs one skill instance as a Unity component. createSkill builds a named GameObject, picks the
 * component subclass from the skill's detail type and calls initialize, which resets the lists,
 * sets the layer and parent, collects targets, schedules effect creation and sets up any buff.
 * Each reserved effect waits out its own delay in LateUpdate before BaseEffect.createEffect spawns
 * it. The spawned effects report back through the onRemoveEffect, onCollideObject and
 * onExitCollideObject callbacks and resumeGame. Collisions are counted per unit in
 * dictionaryCollide so a unit can be hit only up to the skill's limit, and the skill destroys its
 * GameObject once its last effect is removed with nothing left in reserve.
 */
using UnityEngine;
using System.Collections.Generic;

// Skill.
public class BaseSkill : MonoBehaviour
{
	//============================================================================================================
	// Class value.
	//============================================================================================================
	public const  int LAYER_BULLET                                       = 23;	// 레이어 불렛.
	/// <summary>
	/// LAYER_BULLET above goes to skills cast by a BALL and this one to skills cast by a MONSTER;
	/// initialize_Layer applies the choice to the skill's GameObject.
	/// </summary>
	public const  int LAYER_ENEMY_BULLET                                 = 24;	// 레이어 에너미_불렛.

	//============================================================================================================
	// Value.
	//============================================================================================================
	protected Collider2D                            collider;
	protected BoxCollider2D                         colliderBox;
	protected CircleCollider2D                      colliderCircle;
	protected PolygonCollider2D                     colliderPolygon;

	/// <summary>
	/// Delay added between successive effect batches, read from the skill data in initialize.
	/// </summary>
	protected float                                 intervalTime;
	/// <summary>
	/// Running delay given to the next reserved effect. It starts at 0 and grows by intervalTime
	/// per batch, so with an interval of 0.5 and three batches the reservations wait 0, 0.5 and 1.0
	/// seconds.
	/// </summary>
	protected float                                 remainTime;

	/// <summary>
	/// Per-unit hit counters. An entry is created on the first collision with a unit and removed on
	/// collision exit, except for ACTIVE_WAVE skills, whose entries stay so the hit limit holds for
	/// the skill's whole lifetime.
	/// </summary>
	protected Dictionary<BaseUnit, CollideElement>  dictionaryCollide               = new Dictionary<BaseUnit, CollideElement>();
	/// <summary>
	/// Effects still waiting for their delay to run out; an entry is removed when createEffect
	/// processes it.
	/// </summary>
	protected List<ReserveEffect>                   listCreateReserve               = new List<ReserveEffect>();    // 생성 예약 목록.
	/// <summary>
	/// Live effects. When a removal empties this list and the reserve list is also empty, the skill
	/// destroys itself.
	/// </summary>
	protected List<BaseEffect>                      listEffect                      = new List<BaseEffect>();       // 이펙트 목록.
	/// <summary>
	/// Candidate units for effects, filled only for detail types accepted by isUseTarget; dead
	/// units are pruned each time getTargetUnit picks one.
	/// </summary>
	protected List<BaseUnit>                        listTarget                      = new List<BaseUnit>();         // 타겟 목록.

	/// <summary>
	/// Number of effect batches; initialize replaces it with element.getEffectCount().
	/// </summary>
	protected int effectCount = 1;  // 생성 수량.

	//============================================================================================================
	// Property.
	//============================================================================================================
	public Skill.Element element        { get; protected set; } // 스킬 구조체.
	/// <summary>
	/// Set by initialize_Layer; keeps its previous value, 0 on a new component, for caster types
	/// other than BALL and MONSTER.
	/// </summary>
	public int           layer          { get; protected set; } // 레이어.

	//============================================================================================================
	// Inner class.
	//============================================================================================================
    public class ReserveEffect
    {
        /// <summary>
        /// Pairs an effect's creation data with the seconds left before update_ReserveList hands it
        /// to createEffect; the countdown is reduced each frame and may go below zero.
        /// </summary>
        public float remainTime;
        public BaseEffect.Element effectElement;

        public ReserveEffect(BaseEffect.Element effectElement, float remainTime)
        {
            this.effectElement      = effectElement;
            this.remainTime         = remainTime;
        }

        /// <summary>
        /// 시간 감소.
        /// </summary>
        public void updateRemainTime(float deltaTime)
        {
            remainTime -= deltaTime;
        }

        /// <summary>
        /// 예약된 시간이 남아있는지 확인.
        /// </summary>
        public bool isComplateTime()
        {
            // True once remainTime is at or below 0, meaning the effect is due to be created.
            return 0.0f >= remainTime;
        }
    }

    /// <summary>
    /// Tracks how many times the skill has hit one unit, against the skill's per-level hit limit.
    /// </summary>
    public class CollideElement
    {
        /// <summary>
        /// Maximum hits allowed on this unit; -1 disables the check entirely.
        /// </summary>
        private readonly int limitHitCount;
        private BaseUnit targetUnit;        // 타겟유닛.
        private int hitCount;               // 타격 횟수.

        public CollideElement(BaseUnit targetUnit, int limitHitCount)
        {
            this.targetUnit     = targetUnit;
            this.limitHitCount  = limitHitCount;
        }

        /// <summary>
        /// 공격 가능 여부.
        /// </summary>
        public bool isPossibleHit()
        {   if(-1 == limitHitCount)         return true;

            // With a limit of 2, hitCount 0 and 1 pass and 2 fails, so the unit takes exactly two
            // hits; a limit of 0 refuses every hit.
            return limitHitCount > hitCount;
        }
        
        /// <summary>
        /// 공격.
        /// </summary>
        public void hit()
        {   hitCount ++;
        }
    }

    /// <summary>
    /// Buff or debuff state built from a skill element: the unit type it applies to, the level used
    /// to look up its stat, and an optional countdown to expiry.
    /// </summary>
    public class BuffElement
    {   private UnitType casterType;
        /// <summary>
        /// Unit type the buff applies to, derived from the caster type and whether the skill
        /// targets enemies; it stays at its default for caster types other than BALL and MONSTER.
        /// </summary>
        private UnitType targerUnitType;

        private readonly BaseUnit casterUnit;

        /// <summary>
        /// False when the skill data gives a destroy time of exactly 0, in which case isDestory
        /// never reports expiry.
        /// </summary>
        private readonly bool enableDestory;
        private int levelIndex;
        private float remainDestoryTime;

        public static_skill_element_item skillElement;
        
        public SkillDetailType detailType
        {   get { return skillElement.type_detail; }
        }

        public BuffElement(Skill.Element element)
        {
            this.casterUnit          = element.casterUnit;
            this.levelIndex          = element.skillLevel;
            this.casterType          = element.casterType;
            this.skillElement        = element.skillElement;
            // Countdown to expiry, read for this skill level; enableDestory is derived from it on
            // the next line.
            this.remainDestoryTime   = element.skillElement.getDestoryTime(levelIndex);
            this.enableDestory       = !(0.0f == remainDestoryTime);

            initialize_TargetType(element);
        }

        /// <summary>
        /// A BALL caster targets MONSTER units for enemy-target skills and other BALL units
        /// otherwise; a MONSTER caster is the reverse. It reads casterUnit from the field, so it
        /// must run after the constructor assigns it.
        /// </summary>
        public void initialize_TargetType(Skill.Element element)
        {   bool isTargetEnemy = element.skillElement.isTargetIsEnemy();
            switch(casterUnit.unitType)
            {   case UnitType.BALL:     targerUnitType = isTargetEnemy ? UnitType.MONSTER : UnitType.BALL;      break;
                case UnitType.MONSTER:  targerUnitType = isTargetEnemy ? UnitType.BALL : UnitType.MONSTER;     break;
            }
        }

        public void updateDestoryTime(float deltaTime)
        {   remainDestoryTime -= deltaTime;
        }

        /// <summary>
        /// Applies only when the unit's type matches the buff's target type and the skill data's
        /// condition check on the unit and the comparison unit passes.
        /// </summary>
        public bool isSuitableTarget(BaseUnit targetUnit, BaseUnit comparisonTargetUnit)
        {   bool isSuitable = false;

            if(targerUnitType != targetUnit.unitType)                                   return isSuitable;
            if(false == skillElement.isSuitableCondition(targetUnit, comparisonTargetUnit)) return isSuitable;

            isSuitable = true;

            return isSuitable;
        }

        /// <summary>
        /// True only for GIMMICK_BARRIER skills.
        /// </summary>
        public bool isBarier()
        {   bool isBarier = false;

            if( SkillDetailType.GIMMICK_BARRIER != skillElement.type_detail)
                return isBarier;

            isBarier = true;

            return isBarier;
        }

        /// <summary>
        /// Converts the incoming stat to float and applies the skill's stat for this level.
        /// ADD_FIX_VALUE adds the stat, and ADD_RATE_VALUE treats it as a percent, so a stat of 20
        /// turns 50 into 50 * 1.2 = 60. ONLY_FIX_VALUE replaces the value, and NONE leaves it
        /// unchanged.
        /// </summary>
        public object updateValue(object value)
        {   System.Type type = value.GetType();
            float result = System.Convert.ToSingle(value);

            switch(skillElement.value_type)
            {
            case SkillValueType.NONE:
                break;
            case SkillValueType.ADD_FIX_VALUE:
                result = (result + skillElement.getStat(levelIndex));
                break;
            case SkillValueType.ADD_RATE_VALUE:
                float addRate = 1.0f + skillElement.getStat(levelIndex) / 100.0f;
                result *= addRate;
                break;
            case SkillValueType.ONLY_FIX_VALUE:
                result = skillElement.getStat(levelIndex);
                break;
            }

            // A boxed int input goes back as an int with the fraction truncated, so 60.9 becomes
            // 60; every other input type comes back as a boxed float.
            if(type == typeof(int))
                return (int)result;

            return result;
        }

        /// <summary>
        /// Reports expiry only when a destroy time is in use and its countdown has reached 0 or
        /// below.
        /// </summary>
        public bool isDestory()
        {   bool isDestory = false;

            if(false == enableDestory)                  return isDestory;
            if(0.0f < remainDestoryTime)                return isDestory;

            isDestory = true;

            return isDestory;
        }
    }
    
    //============================================================================================================
    // static method.
    //============================================================================================================

    /// <summary>
    /// 스킬 타입 별로 다르게 처리해주기 위함.
    /// </summary>
    private static BaseSkill addComponent(GameObject cgObject, Skill.Element element)
    {   BaseSkill result = null;
        // Heal types get SkillHeal, gimmick types SkillGimmick and slot types SkillSlot; every
        // other detail type gets the plain BaseSkill component.
        switch(element.skillElement.type_detail)
        {
        case SkillDetailType.ACTIVE_HEAL_CURRENT:
        case SkillDetailType.ACTIVE_HEAL_ALL:
        case SkillDetailType.ACTIVE_HEAL_RANDOM:
            result = cgObject.AddComponent<SkillHeal>();
            break;
        case SkillDetailType.GIMMICK_BARRIER:
        case SkillDetailType.GIMMICK_MINE:
        case SkillDetailType.GIMMICK_PAD:
        case SkillDetailType.GIMMICK_WALL:
            result = cgObject.AddComponent<SkillGimmick>();
            break;
        case SkillDetailType.SLOT_ATK:
        case SkillDetailType.SLOT_CHESTRUS:
        case SkillDetailType.SLOT_GOLDRUSH:
        case SkillDetailType.SLOT_SKILL_GAUGE:
        case SkillDetailType.SLOT_HEAL:
        case SkillDetailType.SLOT_SCORE_UP:
            result = cgObject.AddComponent<SkillSlot>();
            break;
        default:
            result = cgObject.AddComponent<BaseSkill>();
            break;
        }

        return result;
    }
    
    //============================================================================================================
    // Procedure.
    //============================================================================================================

    /// <summary>
    /// 초기화.
    /// </summary>
    protected virtual void initialize(Skill.Element element)
    {   dictionaryCollide.Clear();
        listCreateReserve.Clear();
        listEffect.Clear();
        listTarget.Clear();

        // The element must be stored before the initializers below run, because each of them reads
        // it.
        this.element        = element;

        // remainTime restarts at 0, so the first batch is reserved with no delay and is created on
        // the first LateUpdate that processes it.
        remainTime          = 0.0f;
        intervalTime        = this.element.skillElement.getCreateEffectIntervalTime();

        effectCount         = element.getEffectCount();

        // Order matters here. The layer and parent are set first, and the target list must be
        // filled before the effect initializers call getTargetUnit. Only one of the two effect
        // initializers acts, depending on hasVariousAngle.
        initialize_Layer();
        initialize_Transform();
        initialize_Target_List();
        initialize_Effect();
        initialize_Effect_Various_Angles();
        initialize_Buff();

        this.element.controller = this;

        Skill.onCreateSkill(element);
    }

	/// <summary>
	/// 스킬 삭제.
	/// </summary>
	protected void destorySkill()
	{   switch(this.element.casterType)
        {
        // A skill cast by a BALL resumes its caster and clears the game pause before the skill is
        // unregistered and its GameObject destroyed.
        case UnitType.BALL:
            resumeGame();
            break;
        }

        Skill.onRemoveSkill(element);

        Destroy(base.gameObject);
    }
    
	/// <summary>
	/// 업데이트.
	/// </summary>
	protected virtual void LateUpdate()
	{   if(InGameScene.Instance.InGameUi.isPausePopup)
            return;

        // No reserve countdown advances while the in-game pause popup is open.
        update_ReserveList();
	}

    /// <summary>
    /// 예약 목록 업데이트.
    /// </summary>
    protected virtual void update_ReserveList()
    {   if(0 == listCreateReserve.Count)
            return;

        // Iterates over a copy because createEffect removes due entries from listCreateReserve
        // during the loop.
        List<ReserveEffect> copyReserve = new List<ReserveEffect>(listCreateReserve);

        // Every pending reservation loses the same frame delta, so the relative delays set during
        // initialization are kept.
        float delta = Time.deltaTime;
        foreach(ReserveEffect reserve in copyReserve)
        {
            reserve.updateRemainTime(delta);
            if(false == reserve.isComplateTime())
                continue;

            createEffect(reserve);
        }
    }

    /// <summary>
    /// Awards score for the hit when a BALL casts, with the target treated as a MonsterController.
    /// It then computes the damage input, applies it to the target and returns the dealt amount, or
    /// 0 when DamageProcess gives null.
    /// </summary>
    protected virtual int attack(BaseUnit cuTargetBaseUnit)
    {   switch(element.casterType)
        {
        case UnitType.BALL:
            InGameManager.Instance.AddMonsterScore(((MonsterController)cuTargetBaseUnit).GetCreateIndex(), ((MonsterController)cuTargetBaseUnit).GetHitScorePoint(), cuTargetBaseUnit.transform);
            break;

        case UnitType.MONSTER:
            break;
        }
        
        int value = 0;
        // Tells DamageProcess that the value is a fixed amount, which is the case only for
        // ONLY_FIX_VALUE skills.
        bool only = SkillValueType.ONLY_FIX_VALUE == element.skillElement.value_type;

        float ratio = 1.0f;

        // ADD_RATE_VALUE skills pass a level-based attack scale as the ratio with a value of 0.
        // Every other value type passes an attack value computed from the caster's current attack,
        // with a ratio of 1.
        if(element.skillElement.value_type == SkillValueType.ADD_RATE_VALUE)
        {
            ratio = element.skillElement.GetSkillAttackScale(element.skillLevel);
        }
        else
        {
            value = element.skillElement.getAttack(element.casterUnit.CurrentAttack, element.skillLevel);
        }

        Damage damage = cuTargetBaseUnit.DamageProcess(element.casterUnit.gameObject, value, only, false, ratio);
                 
        cuTargetBaseUnit.Damage(damage);

        return (damage == null) ? 0 : damage.Value;
    }

	//============================================================================================================
	// Method.
	//============================================================================================================

	/// <summary>
	/// 생성.
	/// </summary>
	public static BaseSkill createSkill(Skill.Element element)
	{   BaseSkill result = null;

        // The GameObject is named from the skill type and its index padded to three digits, so
        // index 7 gives a 007 suffix. It is parented under element.parent before the component is
        // added.
        result = addComponent(new GameObject(string.Format("{0}_{1:000}", element.typeSkill, element.index)) { transform = { parent = element.parent } }, element);
		// Returns null without initializing when no component was added.
		if(null == result) 
			return null;

        result.initialize(element);

        return result;
	}

    /// <summary>
    /// 활성화.
    /// </summary>
    public virtual void play()
    {   this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 일시정지.
    /// </summary>
    public virtual void pause()
    {   this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 게임 재시작.
    /// </summary>
    public bool resumeGame()
    {   bool result = false;
        // Does nothing and returns false unless the caster is paused. Otherwise it resumes the
        // caster, clears InGameManager's pause flag and returns true; effects also receive this
        // method as a callback.
        if(false == element.casterUnit.IsPause)
            return result;

        element.casterUnit.Resume();
        InGameManager.Instance.pauseGame = false;

        result = true;

        return result;
    }

    /// <summary>
    /// 유닛에 적합한 이펙트를 반환.
    /// </summary>
    public BaseEffect getEffectToSuitableUnit(BaseUnit unit)
    {   BaseEffect result = null;

        // Returns the first effect, in creation order, that accepts the unit, or null when none
        // does.
        foreach(BaseEffect effect in listEffect)
        {   if(false == effect.isSuitableTarget(unit))
                continue;

            result = effect;
            break;
        }

        return result;
    }

    //============================================================================================================
    // Initialize method.
    //============================================================================================================

	/// <summary>
	/// 초기화.
	/// </summary>
	protected virtual void initialize_Layer()
    {   switch(element.casterType)
        {
        case UnitType.BALL:     layer = LAYER_BULLET;       break;
        case UnitType.MONSTER:  layer = LAYER_ENEMY_BULLET; break;
        default:                break;
        }

        this.gameObject.layer = layer;
    }

	/// <summary>
	/// 초기화.
	/// </summary>
	protected virtual void initialize_Transform()
	{   if(null == element.parent)
	        return;

	    // When element.parent is null the object is left where it is; otherwise it is re-parented
	    // and centred on the parent.
	    this.transform.parent = element.parent;
        this.transform.localPosition = Vector3.zero;
    }

	/// <summary>
	/// 초기화.
	/// </summary>
	protected virtual void initialize_Target_List()
    {   if(false == isUseTarget()) 
            return;

        // Target lists are filled only for detail types that use them. BALL casters take the live
        // monsters of the current wave, and MONSTER casters take the current ball.
        switch(element.casterType)
        {
        case UnitType.BALL:     initialize_Target_List_Ball();      break;
        case UnitType.MONSTER:  initialize_Target_List_Monster();   break;
        }
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    protected virtual void initialize_Target_List_Ball()
    {   List<MonsterController> monsterList = InGameManager.Instance.StageMapController.CurrentWaveController.monsterList;
        foreach(MonsterController monster in monsterList)
        {
            // Dead monsters are skipped here; monsters that die later are pruned by getTargetUnit.
            if(false == monster.IsLive) 
                continue;

            listTarget.Add(monster);
        }
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    protected virtual void initialize_Target_List_Monster()
    {
        listTarget.Add(InGameManager.Instance.CurrentBallController.Ball);
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    protected virtual void initialize_Effect()
    {   if(element.skillElement.hasVariousAngle())
            return;

        // Reserves one unrotated effect per count, each aimed at a random target or none, spaced
        // by intervalTime. With effectCount 3 and an interval of 0.2, the delays are 0, 0.2 and
        // 0.4.
        for(int countIndex = 0; countIndex < effectCount; countIndex ++)
        {
            BaseUnit targetUnit = getTargetUnit();

            BaseEffect.Element effectElement = new BaseEffect.Element(this, Vector3.zero, onRemoveEffect, onCollideObject, onExitCollideObject, resumeGame, targetUnit);
            reserveCreateEffect(effectElement);

            remainTime += intervalTime;
        }
    }
    
    /// <summary>
    /// 초기화.
    /// </summary>
    protected virtual void initialize_Effect_Various_Angles()
    {   if(false == element.skillElement.hasVariousAngle()) 
            return;

        // Each batch reserves one effect for every direction flag set in the skill, checking the
        // bit values 1, 2, 4 up to 128. All effects in a batch share the same delay, and
        // intervalTime is added only once per batch.
        for(int countIndex = 0; countIndex < effectCount; countIndex ++)
        {   for(int i = 1; 128 >= i; i <<= 1)
            {   if(false == element.skillElement.isSetFlag((SkillDirection)i))
                    continue;

                BaseUnit targetUnit = getTargetUnit();

                Vector3 rotate = static_skill_element_item.getRotate((SkillDirection)i);

                BaseEffect.Element effectElement = new BaseEffect.Element(this, rotate, onRemoveEffect, onCollideObject, onExitCollideObject, resumeGame, targetUnit);
                reserveCreateEffect(effectElement);
            }

            remainTime += intervalTime;
        }
    }

    /// <summary>
    /// 이펙트 생성 예약.
    /// </summary>
    protected virtual void reserveCreateEffect(BaseEffect.Element effectElement)
    {   ReserveEffect reserve = new ReserveEffect(effectElement, remainTime);

        if(listCreateReserve.Contains(reserve))
            return;

        // The reservation captures the current remainTime as its delay, so callers must advance
        // remainTime between batches to space them out.
        listCreateReserve.Add(reserve);
    }

    /// <summary>
    /// 이펙트 생성.
    /// </summary>
    protected virtual void createEffect(ReserveEffect reserveElement)
    {   if(null == reserveElement)
            return;

        // The reservation is removed whether or not an effect comes back, so a failed creation is
        // never retried.
        BaseEffect effect = BaseEffect.createEffect(reserveElement.effectElement);

        listCreateReserve.Remove(reserveElement);
            
        if(null == effect)
            return;

        // Every renderer, including those on inactive children, is moved to the "Effect" sorting
        // layer.
        Renderer[] renderers = effect.GetComponentsInChildren<Renderer>(true);
        foreach(Renderer child in renderers)
            child.sortingLayerName = "Effect";
        
        // 리스트에 추가.
        listEffect.Add(effect);
    }

    /// <summary>
    /// Counts a hit and returns true when the unit may still be hit; the first contact creates the
    /// unit's counter with the limit for the current skill level. A null unit returns false.
    /// </summary>
    protected bool registerListCollideUnitAndUpdateHitCount(BaseUnit unit)
    {   bool result = false;
        if(null == unit) 
            return result;
        
        CollideElement collideElement = null;
        if(false == dictionaryCollide.TryGetValue(unit, out collideElement))
        {   int limitHitCount       = element.skillElement.getLimitHitCount(element.skillLevel);
            collideElement          = new CollideElement(unit, limitHitCount);

            dictionaryCollide.Add(unit, collideElement);
        }

        // 타격 설정.
        if(false == collideElement.isPossibleHit())
            return result;

        collideElement.hit();

        result = true;

        return result;
    }

    /// <summary>
    /// For ACTIVE_WAVE skills nothing is removed and false is returned, so a unit that leaves and
    /// re-enters still counts against its hit limit. For other types the unit's counter is dropped,
    /// resetting its hits on the next contact. Also returns true for a null unit or one with no
    /// counter.
    /// </summary>
    protected bool unregisterCollideUnit(BaseUnit unit)
    {   bool result = true;

        // Effect.
        switch(element.skillElement.type_detail)
        {
        case SkillDetailType.ACTIVE_WAVE:
            result = false;
            break;
        }

        // Dictionary.
        if(result && null != unit)
        {   CollideElement collideElement = null;
            if(dictionaryCollide.TryGetValue(unit, out collideElement))
                result = dictionaryCollide.Remove(unit);
        }

        return result;
    }

    /// <summary>
    /// 대상 유닛 반환.
    /// </summary>
	protected virtual BaseUnit getTargetUnit()
    {   BaseUnit result = null;

        // Target List 정리.
        int count = 0;
        // Loops over a copy so that dead targets can be removed from listTarget during iteration.
        foreach(BaseUnit target in new List<BaseUnit>(listTarget))
        {   if(target.IsLive)
                continue;

            listTarget.Remove(target);
        }

        count = listTarget.Count;
        // Returns null when no live target remains or the skill type does not use targets.
        if(0 == count || false == isUseTarget()) 
            return null;

        // Random.Range with int arguments excludes the upper bound, so any index from 0 to count -
        // 1 can be chosen.
        result = listTarget[Random.Range(0, count)];

        return result;
    }

    /// <summary>
    /// 타겟 리스트 사용 여부.
    /// </summary>
    protected bool isUseTarget()
    {   bool enableTargetList = false;

        // Homing, thunder, barrier and heal detail types use the target list; every other type
        // gets null targets.
        switch(element.skillElement.type_detail)
        {
        case SkillDetailType.ACTIVE_HOMING:
        case SkillDetailType.ACTIVE_SPECIAL_THUNDER:
        case SkillDetailType.ACTIVE_SPECIAL_THUNDER_AWAKE:
        case SkillDetailType.GIMMICK_BARRIER:
        case SkillDetailType.ACTIVE_HEAL_CURRENT:
        case SkillDetailType.ACTIVE_HEAL_ALL:
        case SkillDetailType.ACTIVE_HEAL_RANDOM:
            enableTargetList = true;
            break;
        }

        return enableTargetList;
    }

    /// <summary>
    /// 버프 초기화.
    /// </summary>
    protected virtual void initialize_Buff()
    {
        // Buff, debuff and barrier types get a BuffElement built from the element; every other
        // type clears it.
        switch(element.skillElement.type_detail)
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
        case SkillDetailType.BUF_DECREASE_DAMAGE:
        case SkillDetailType.BUF_DRAIN:
        case SkillDetailType.BUF_INVINCIBLE:
        case SkillDetailType.BUF_ESHOCK:
        case SkillDetailType.BUF_FREEZE:
        case SkillDetailType.BUF_POISON:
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
        case SkillDetailType.DEBUF_INCREASE_DAMAGE:
        case SkillDetailType.DEBUF_ESHOCK:
        case SkillDetailType.DEBUF_FREEZE:
        case SkillDetailType.DEBUF_POISON:
        case SkillDetailType.GIMMICK_BARRIER:
            buffElement = new BuffElement(element);
            break;
        default:
            buffElement = null;
            break;
        }
    }

    /// <summary>
    /// Non-null only for the detail types listed in initialize_Buff; read by updateStatBySkill.
    /// </summary>
    public BuffElement buffElement { get; protected set; }   // 버프 타입.

    /// <summary>
    /// Lets an active skill modify a stat value passed by reference. Nothing changes when the
    /// GameObject is inactive (for example after pause), when there is no buff, or when the unit is
    /// not a suitable target. Each detail-type pair changes only its matching stat; pairs not
    /// listed below, such as drain or the drop-rate buffs, leave the value untouched.
    /// </summary>
    public void updateStatBySkill(StatType statType, BaseUnit unit, ref object value, BaseUnit comparisonTargetUnit)
    {
        // 비활성화 체크.
        if(false == this.gameObject.activeInHierarchy)
            return;
        if(null != buffElement && buffElement.isSuitableTarget(unit, comparisonTargetUnit))
        {
            switch(buffElement.detailType)
            {
            case SkillDetailType.BUF_INCREASE_ATTACK:
            case SkillDetailType.DEBUF_DECREASE_ATTACK:
                switch(statType)
                {
                case StatType.ATTACK:
                case StatType.ATTACK_TRIBE:
                    // ATTACK_TRIBE is adjusted only when a comparison unit is given, while plain
                    // ATTACK is always adjusted.
                    if(StatType.ATTACK_TRIBE == statType && null == comparisonTargetUnit)
                        break;
                    value = buffElement.updateValue(value);
                    break;
                }
                break;
            case SkillDetailType.BUF_INCREASE_DEFENCE:
            case SkillDetailType.DEBUF_DECREASE_DEFENCE:
                if(statType != StatType.DEFFENCE)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_DECREASE_DAMAGE:
            case SkillDetailType.DEBUF_INCREASE_DAMAGE:
                if(statType != StatType.DAMAGE)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_ELEMETAL_BONUS:
            case SkillDetailType.DEBUF_DECREASE_ELEMETAL_BONUS:
                if(statType != StatType.ELEMENTAL_BONUS)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_LUCK:
            case SkillDetailType.DEBUF_DECREASE_LUCK:
                if(statType != StatType.LUCK)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_SKILL_POINT:
            case SkillDetailType.DEBUF_DECREASE_SKILL_POINT:
                if(statType != StatType.SKILL_POINT)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_SPEED:
            case SkillDetailType.DEBUF_DECREASE_SPEED:
                if(statType != StatType.SPEED)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_MAX_HP:
            case SkillDetailType.DEBUF_DECREASE_MAX_HP:
                if(statType != StatType.MAX_HP)
                    break;
                value = buffElement.updateValue(value);
                break;
            case SkillDetailType.BUF_INCREASE_SKILL_STAT_RATE:
            case SkillDetailType.DEBUF_DECREASE_SKILL_STAT_RATE:
                if(statType != StatType.SKILL_STAT)
                    break;
                value = buffElement.updateValue(value);
                break;
            }
        }
    }

    /// <summary>
    /// 스킬 레벨업 데이터 수정.
    /// </summary>
    public static void updateStatBySkill(StatType statType, ref object value, int skillIndex)
    {
        // Applies a skill's table data to a stat without a live skill. It looks the skill up by
        // index, leaves the value unchanged when the lookup fails, and modifies only the stat that
        // matches the skill's detail type. Unlike the instance version, it handles BUF_SCORE for
        // SCORE_EFFECT and treats ATTACK and ATTACK_TRIBE alike.
        static_skill_element_item skillElement = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(skillIndex);
        if(null == skillElement)
            return;

        switch(skillElement.type_detail)
        {
            case SkillDetailType.BUF_INCREASE_ATTACK:
            case SkillDetailType.DEBUF_DECREASE_ATTACK:
                if(statType != StatType.ATTACK && statType != StatType.ATTACK_TRIBE)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_INCREASE_DEFENCE:
            case SkillDetailType.DEBUF_DECREASE_DEFENCE:
                if(statType != StatType.DEFFENCE)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_INCREASE_MAX_HP:
            case SkillDetailType.DEBUF_DECREASE_MAX_HP:
                if(statType != StatType.MAX_HP)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_INCREASE_LUCK:
            case SkillDetailType.DEBUF_DECREASE_LUCK:
                if(statType != StatType.LUCK)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_INCREASE_SPEED:
            case SkillDetailType.DEBUF_DECREASE_SPEED:
                if(statType != StatType.SPEED)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_INCREASE_SKILL_POINT:
            case SkillDetailType.DEBUF_DECREASE_SKILL_POINT:
                if(statType != StatType.SKILL_POINT)
                    break;
                value = updateValue(value, skillElement);
                break;
            case SkillDetailType.BUF_SCORE:
                if(statType != StatType.SCORE_EFFECT)
                    break;
                value = updateValue(value, skillElement);
                break;
        }
    }

    /// <summary>
    /// 값 수정.
    /// </summary>
    public static object updateValue(object value, static_skill_element_item skillElement)
    {
        // Same rules as BuffElement.updateValue; for example, ADD_FIX_VALUE with a stat of 5 turns
        // an int 10 into an int 15.
        System.Type type = value.GetType();
        float result = System.Convert.ToSingle(value);

        // The stat is read at level index 0 here, so the result does not depend on any skill
        // level.
        int levelIndex = 0;
        switch(skillElement.value_type)
        {
        case SkillValueType.NONE:
            break;
        case SkillValueType.ADD_FIX_VALUE:
            result = (result + skillElement.getStat(levelIndex));
            break;
        case SkillValueType.ADD_RATE_VALUE:
            float addRate = 1.0f + skillElement.getStat(levelIndex) / 100.0f;
            result *= addRate;
            break;
        case SkillValueType.ONLY_FIX_VALUE:
            result = skillElement.getStat(levelIndex);
            break;
        }

        if(type == typeof(int))
            return (int)result;

        return result;
    }

	//============================================================================================================
	// Delegate method.
	//============================================================================================================

	/// <summary>
	/// 이펙트 삭제.
	/// </summary>
	protected virtual bool onRemoveEffect(BaseEffect effect)
	{   bool result = false;
	    // Unity's overloaded bool test treats a destroyed effect the same as null.
	    if(!effect)
	        return result;

        // 리스트에서 제거.
        if(listEffect.Contains(effect))
        {   listEffect.Remove(effect);
            // The skill destroys itself only when this removal empties the live list and no
            // reservations remain, and it returns true only in that case. Effects not in the list
            // are ignored.
            if(0 == listEffect.Count)
            {   if(0 == listCreateReserve.Count)
                {   destorySkill();

                    result = true;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// 충돌.
	/// </summary>
	protected virtual bool onCollideObject(Collider2D collideObject)
	{   bool result = false;
		if(null == collideObject) 
			return result;

		// 충돌 체크.
		BaseUnit unit = collideObject.GetComponent<BaseUnit>();
		// Falls back to the parents so that colliders on child objects of a unit still count.
		if(null == unit)
			unit = collideObject.GetComponentInParent<BaseUnit>();

		// A null unit also fails here, so colliders without a unit never trigger an attack.
		if(!registerListCollideUnitAndUpdateHitCount(unit))
			return result;

        attack(unit);

		result = true;

		return result;
	}

	/// <summary>
	/// 충돌 종료.
	/// </summary>
	protected virtual bool onExitCollideObject(Collider2D collideObject)
	{   bool result = false;
		if(null == collideObject) 
			return result;

		// 충돌 체크.
		BaseUnit unit = collideObject.GetComponent<BaseUnit>();
		if(null == unit)
			unit = collideObject.GetComponentInParent<BaseUnit>();

        // Returns true when the unit's counter was dropped or never existed, and false for
        // ACTIVE_WAVE skills.
        if(!unregisterCollideUnit(unit))
			return result;

		result = true;

        return result;
	}
}
