/*
 * Runs one skill effect object from spawn to removal. createEffect loads the prefab for a
 * BaseEffect.Element. initialize then applies that element in a fixed order: colliders, kinematic
 * bodies, trigger timing, layer, position, rotation, iTween motion, lifetime, scale and sound.
 * After setup, LateUpdate drives three countdowns: lifetime, delayed trigger enabling and homing
 * retargeting. The trigger and collision callbacks filter contacts by skill detail type and report
 * them through the element's handlers. Every removal goes through destoryEffect, and subclasses
 * change behaviour by overriding the virtual steps.
 */
#region using namespace
using UnityEngine;
#endregion

public class BaseEffect : MonoBehaviour
{
    #region public variable
    /// <summary>
    /// Number of LateUpdate calls between target refreshes for a homing effect once its first path
    /// has ended; Update_Tween counts it down.
    /// </summary>
    public const int HOMING_UPDATE_INTERVAL = 5;
    #endregion
    #region private variable
    /// <summary>
    /// Map point taken by initializeRandoemPosition; it stays deactivated while this effect holds
    /// it, and destoryEffect reactivates it.
    /// </summary>
    protected GameObject randomPositionGameObject;
    /// <summary>
    /// Objects that receive the colliders, rigidbodies and layer. Awake sets this to this object
    /// alone, and a subclass may replace it before initialize runs.
    /// </summary>
    protected GameObject[] colliderGameObjects { get; set; }
    protected BaseEffect.Element element { get; private set; }
    /// <summary>
    /// When colliderGameObjects holds several objects, this ends up pointing at the last collider
    /// added, and enableTriger toggles only that one.
    /// </summary>
    protected Collider2D collider2D;
    protected BoxCollider2D collider2DBox;
    protected CircleCollider2D collider2DCircle;
    protected PolygonCollider2D collider2DPolygon;
    protected Rigidbody2D rigidbody2D;

    /// <summary>
    /// Each flag arms the countdown of the same kind below it, and LateUpdate advances a countdown
    /// only while its flag is set. The lifetime and trigger flags are cleared when their countdown
    /// runs out, while the tween tick is reloaded instead.
    /// </summary>
    protected bool isUseDestoryTime            = false;
    protected bool isUseTrigerEnable           = false;
    protected bool isUseTweenUpdate            = false;
    protected float remainDestoryTime          = 0.0f;
    protected float remainTrigerEnableTime     = 0.0f;
    protected int remainTweenUpdateTick      = 0;
    #endregion
    #region Property
    /// <summary>
    /// Write-only switch for the current collider; it does nothing while no collider exists, as
    /// with ColliderType.NONE.
    /// </summary>
    protected bool enableTriger     { set { if(null == collider2D) { return; } collider2D.enabled     = value; } }
    #endregion
    
    #region Initialize
    #region General
    /// <summary>
    /// Fills colliderGameObjects, which initialize_Collider, initialize_Rigibody and
    /// initialize_Layer iterate, so it has to run before initialize.
    /// </summary>
    protected virtual void Awake()
    {
        colliderGameObjects = new GameObject[] { this.gameObject };
    }
    /// <summary>
    /// The order matters: trigger timing reads the collider created just before it, and the homing
    /// path in initialize_Tween starts from the position set by initialize_Position.
    /// </summary>
    protected virtual void initialize(BaseEffect.Element element)
    {
        this.element = element;
        initialize_Collider();
        initialize_Rigibody();
        initialize_Collider_Triger();
        initialize_Layer();
        initialize_Position();
        initialize_Rotate();
        initialize_Tween();
        initialize_Destory();
        initialize_Scale();

        playSound();
    }
    #endregion
    #region Local Method
    #region Collider
    protected virtual void initialize_Collider()
    {
        foreach(GameObject gameObject in colliderGameObjects)
        {
            // Every collider made here is a trigger and starts disabled, and
            // initialize_Collider_Triger decides when it turns on. NONE adds nothing and leaves
            // collider2D null.
            switch (element.skillElement.type_collider)
            {
                case ColliderType.NONE:    break;
                
                case ColliderType.BOX:
                    collider2DBox                   = gameObject.AddComponent<BoxCollider2D>();
                    collider2DBox.size              = element.skillElement.collider_size;
                    collider2DBox.offset            = element.skillElement.collider_offset;
                    collider2D                      = collider2DBox;
                    collider2D.isTrigger            = true;
                    enableTriger                    = false;
                    break;
                
                case ColliderType.CIRCLE:
                    collider2DCircle                = gameObject.AddComponent<CircleCollider2D>();
                    collider2DCircle.radius         = element.skillElement.collider_ridius;
                    collider2DCircle.offset         = element.skillElement.collider_offset;
                    collider2D                      = collider2DCircle;
                    collider2D.isTrigger            = true;
                    enableTriger                    = false;
                    break;
                
                case ColliderType.POLYGON:
                    collider2DPolygon               = gameObject.AddComponent<PolygonCollider2D>();
                    // The path is copied into an array; the points are in the collider object's
                    // local space and are shifted by the offset.
                    collider2DPolygon.points        = element.skillElement.collider_path.ToArray();
                    collider2DPolygon.offset        = element.skillElement.collider_offset;
                    collider2D                      = collider2DPolygon;
                    collider2D.isTrigger            = true;
                    enableTriger                    = false;
                    break;
            }
        }
    }
    
    protected virtual void initialize_Rigibody()
    {
        foreach(GameObject gameObject in colliderGameObjects)
        {
            rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
            // Kinematic, so physics does not move the body while its colliders can still report
            // trigger contacts; movement comes from the transform and iTween.
            rigidbody2D.isKinematic = true;
        }
    }
    
    protected virtual void initialize_Collider_Triger()
    {
        // A zero delay enables the trigger at once; any other value is counted down by
        // Update_Triger.
        if(0 == element.skillElement.collider_enable_time)
        {
            enableTriger    = true;
            if(null != collider2D)
            {
                // Nudges the collider's object by 0.001 units on x as the trigger turns on;
                // Update_Triger does the same in the delayed case.
                collider2D.transform.position += new Vector3(0.001f, 0.0f, 0.0f);
            }
            return;
        }

        remainTrigerEnableTime      = element.skillElement.collider_enable_time;
        isUseTrigerEnable           = true;
    }
    
    protected virtual void initialize_Layer()
    {
        this.gameObject.layer   = element.layer;
        foreach(GameObject gameObject in colliderGameObjects)
        {
           gameObject.layer     = element.layer;
        }
    }
    
    protected virtual void initialize_Position()
    {
        switch(element.skillElement.type_position)
        {
            case SkillPositionType.NONE:
            // NONE and SCREEN both reset to the parent's origin, and the parent is the skill's
            // transform taken in Element.
            case SkillPositionType.SCREEN:              this.transform.localPosition    = Vector3.zero;                                 break;
            case SkillPositionType.CASTER:              this.transform.position         = element.casterUnit.transform.position;    break;
            // Needs targetUnit, although isPossibleCreate requires a target only for
            // ACTIVE_HOMING.
            case SkillPositionType.TARGET:              this.transform.position         = element.targetUnit.transform.position;    break;
            case SkillPositionType.INGAME_POSITION:     initializeRandoemPosition();                                                break;
            // Any other position type is logged and then placed like NONE.
            default:
                JJDebug.LogError(string.Format("[SKILL_SYSTEM] SkillPrefab dont match Script"));
                this.transform.localPosition    = Vector3.zero;
                break;
        }
    }
    
    protected virtual void initialize_Rotate()
    {
        this.transform.Rotate(element.rotate);
    }
    
    protected virtual void initialize_Tween()
    {
        switch(element.skillElement.type_detail)
        {
            case SkillDetailType.ACTIVE_BULLET:
                // A bullet moves 12 units along y at a constant rate. onFinishTween then removes
                // it, unless a hit removed it earlier.
                iTween.MoveAdd(gameObject, iTween.Hash
                (
                    "y"             , 12,
                    "easetype"      , iTween.EaseType.linear,
                    "oncomplete"    , "onFinishTween",
                    "oncompletetarget", this.gameObject
                ));
                break;

            case SkillDetailType.ACTIVE_HOMING:
                // The homing path has a first waypoint within one unit of the start, then ends at
                // the target's position as read now. Example: a start of (2, 3, 0) with random x
                // 0.6 and y -0.8 gives (0.6, -0.8, 0), which already has length 1, so the waypoint
                // is (2.6, 2.2, 0). The start's z is kept before normalising.
                Vector3[] vectorPath = null;
                Vector3 vectorPos = this.transform.position;
                vectorPos.x = Random.Range(-1.0f, 1.0f);
                vectorPos.y = Random.Range(-1.0f, 1.0f);
                vectorPos = vectorPos.normalized + this.transform.position;
                
                vectorPath = new Vector3[] { vectorPos, element.targetUnit.transform.position };
                
                // orienttopath turns the effect along its curve, and when the path ends,
                // onFinishTween switches to periodic retargeting.
                iTween.MoveTo(gameObject, iTween.Hash
                (
                    "path"          , vectorPath,
                    "easetype"      , iTween.EaseType.easeInOutCubic,
                    "orienttopath"  , true,
                    "oncomplete"    , "onFinishTween",
                    "oncompletetarget", this.gameObject
                ));
                break;

            default:    break;
        }
    }
    
    protected virtual void initialize_Destory()
    {
        float lifeTime  = element.skillElement.getDestoryTime(element.skillLevel);
        // A lifetime of zero leaves the timer off. Removal then has to come from a hit, the end of
        // a bullet tween, a dead homing target or a subclass that arms the timer.
        if(0.0f == lifeTime) { return; }
        remainDestoryTime           = lifeTime;
        isUseDestoryTime            = true;
    }
    
    protected virtual void initialize_Scale()
    {
        // Multiplies the prefab's existing scale: a scale of (2, 2, 1) with effect_scale 1.5
        // becomes (3, 3, 1.5).
        this.transform.localScale *= element.skillElement.effect_scale;
    }
    
    protected virtual void playSound()
    {
        // A sound index of 0 means no sound.
        if(0 == element.skillElement.sound_index) { return; }
        SoundManager.Instance.PlaySound(element.skillElement.sound_index);
    }

    protected void initializeRandoemPosition()
    {
        // The effect is placed at the caster first, so it still has a position when the map
        // returns no point.
        this.transform.position          = element.casterUnit.transform.position;
        randomPositionGameObject        = InGameManager.Instance.StageMapController.randomPostion();

        if(null == randomPositionGameObject)
        {
            JJDebug.LogError(string.Format("[SKILL_SYSTEM] Dont Remain Random Position"));
            return;
        }
        
        this.transform.position          = randomPositionGameObject.transform.position;
        // Deactivated while this effect occupies it; destoryEffect reactivates it.
        randomPositionGameObject.SetActive(false);
    }
    #endregion
    #endregion
    #endregion
    
    #region Triger Event
    /// <summary>
    /// Enter contacts go to onCollideObject for every detail type except ACTIVE_LASER, which is
    /// served by OnTriggerStay2D instead. The bool tells whether the contact was passed on.
    /// </summary>
    protected bool OnTriggerEnter2D(Collider2D collideObject)
    {
        bool result   = false;
        if(false == isPossibleProcessEnterEvent(collideObject)) { return result; }
        onCollideObject(collideObject);
        result          = true;
        return result;
    }

    /// <summary>
    /// Exits are passed on for all types except the two MEGAPUNCH types, and onExitObject itself
    /// acts only for ACTIVE_WAVE.
    /// </summary>
    protected bool OnTriggerExit2D(Collider2D collideObject)
    {
        bool result   = false;
        if(false == isPossibleProcessExitEvent(collideObject)) { return result; }
        onExitObject(collideObject);
        result          = true;
        return result;
    }

    /// <summary>
    /// Only ACTIVE_LASER passes stay contacts on, so a laser reaches onCollideObject again on each
    /// physics step of an overlap.
    /// </summary>
    protected virtual bool OnTriggerStay2D(Collider2D collideObject)
    {
        bool result   = false;
        if(false == isPossibleProcessStayEvent(collideObject)) { return result; }
        onCollideObject(collideObject);
        result          = true;
        return result;
    }
    
    /// <summary>
    /// Non-trigger collisions follow the enter rules and hand on the collider that was hit.
    /// </summary>
    protected bool OnCollisionEnter2D(Collision2D collision)
    {
        if(false == isPossibleProcessEnterEvent(collision)) { return false; }
        onCollideObject(collision.collider);
        return true;
    }

    /// <summary>
    /// Looks for a BaseUnit on the collider, then on its parents. isSuitableTarget rejects only
    /// homing and barrier contacts whose unit is not element.targetUnit, so other types pass every
    /// contact, even one without a unit, to the collide handler.
    /// </summary>
    protected virtual void onCollideObject(Collider2D collideObject)
    {
        BaseUnit unit = collideObject.GetComponent<BaseUnit>();
        if (null == unit)
        {
            unit = collideObject.GetComponentInParent<BaseUnit>();
        }
        
        if(false == isSuitableTarget(unit)) { return; }

        if(null != element.eventHandlerCollide) { element.eventHandlerCollide(collideObject); }
        
        switch (element.skillElement.type_detail)
        {
            // A bullet or homing effect is spent on its first suitable contact.
            case SkillDetailType.ACTIVE_BULLET:
            case SkillDetailType.ACTIVE_HOMING:
                destoryEffect();
                break;
        }
    }

    protected virtual bool onExitObject(Collider2D collideObject)
    {
        bool result = false;
        switch (element.skillElement.type_detail)
        {
            // Only ACTIVE_WAVE reports exits; every other type returns false without calling the
            // exit handler.
            case SkillDetailType.ACTIVE_WAVE:   result = true;      break;
        }
        if(false == result) { return result;}
        if(null != element.eventHandlerExit)  { element.eventHandlerExit(collideObject); }
        return result;
    }
    
    /// <summary>
    /// Called by iTween through oncomplete. A bullet that finishes its run is removed, and a homing
    /// effect starts retargeting, with its first refresh after HOMING_UPDATE_INTERVAL LateUpdate
    /// calls.
    /// </summary>
    protected void onFinishTween()
    {
        switch (element.skillElement.type_detail)
        {
            case SkillDetailType.ACTIVE_BULLET:
                destoryEffect();
                break;
                
            case SkillDetailType.ACTIVE_HOMING:
                isUseTweenUpdate        = true;
                remainTweenUpdateTick     = BaseEffect.HOMING_UPDATE_INTERVAL;
                break;
        }
    }
    #endregion

    #region private predicate
    /// <summary>
    /// Takes object so it serves both Collider2D and Collision2D; like the two predicates below, it
    /// returns false for null.
    /// </summary>
    protected bool isPossibleProcessEnterEvent(object coollider)
    {
        bool result    = false;
        if(null == coollider) { return result; }
        switch (element.skillElement.type_detail)
        {
            case SkillDetailType.ACTIVE_LASER:    break;
            default:                    result = true;             break;
        }
        return result;
    }
    
    protected bool isPossibleProcessExitEvent(object coollider)
    {
        bool result    = false;
        if(null == coollider) { return result; }
        switch (element.skillElement.type_detail)
        {
            case (SkillDetailType.ACTIVE_SPECIAL_MEGAPUNCH):
            case (SkillDetailType.ACTIVE_SPECIAL_MEGAPUNCH_AWAKE):
                break;
            default:                    result = true;             break;
        }
        return result;
    }

    protected virtual bool isPossibleProcessStayEvent(object collider)
    {
        bool result    = false;
        if(null == collider) { return result; }
        switch (element.skillElement.type_detail)
        {
            case SkillDetailType.ACTIVE_LASER:    result = true; break;
            default:                    break;
        }
        return result;
    }
    #endregion
    
    #region LateUpdate
    /// <summary>
    /// The three countdowns run in this order every frame, and each returns at once while its flag
    /// is off.
    /// </summary>
    protected virtual void LateUpdate()
    {
        Update_Destory();
        Update_Triger();
        Update_Tween();
    }

    protected void Update_Destory()
    {
        if(false == isUseDestoryTime) { return; }
        // Counts down in scaled seconds, so a lifetime of 2.0 at 60 frames per second runs out
        // after about 120 frames.
        remainDestoryTime         -= Time.deltaTime;
        if (0.0f < remainDestoryTime) { return; }
        // The flag is cleared first so this timer calls destoryEffect only once.
        isUseDestoryTime    = false;
        destoryEffect();
    }
    
    protected void Update_Triger()
    {
        if(false == isUseTrigerEnable)    { return; }
        remainTrigerEnableTime    -= Time.deltaTime;
        if (0.0f < remainTrigerEnableTime) { return; }

        enableTriger        = true;
        if(null != collider2D)
        {
            collider2D.transform.position += new Vector3(0.001f, 0.0f, 0.0f);
        }
        // Cleared so the enabling and the nudge happen only once.
        isUseTrigerEnable   = false;
    }
    
    protected void Update_Tween()
    {
        if(false == isUseTweenUpdate) { return; }
        // Only homing effects retarget, and the tick counts calls, not seconds. With 5, the
        // counter goes 4, 3, 2, 1, 0, so the refresh runs on every fifth LateUpdate.
        if(SkillDetailType.ACTIVE_HOMING != element.skillElement.type_detail) { return; }
        remainTweenUpdateTick--;
        if(0 < remainTweenUpdateTick) { return; }

        if(SkillDetailType.ACTIVE_HOMING == element.skillElement.type_detail)
        {
            // A dead target ends the effect instead of steering toward it.
            if(false == element.targetUnit.IsLive)
            {
                destoryEffect();
                return;
            }

            // MoveUpdate eases the effect toward the target's current transform, and the counter
            // is then reloaded for the next refresh.
            iTween.MoveUpdate(gameObject, iTween.Hash
            (
                "position", element.targetUnit.transform
            ));
            remainTweenUpdateTick = BaseEffect.HOMING_UPDATE_INTERVAL;
        }
    }
    
    /// <summary>
    /// Calls the remove handler with this effect before destroying the object, and reactivates any
    /// map point taken for random placement.
    /// </summary>
    protected virtual void destoryEffect()
    {
        if (null != element.eventHandlerRemove) { element.eventHandlerRemove(this); }
        
        if(null != randomPositionGameObject)
        {
            randomPositionGameObject.SetActive(true);
        }
        Destroy(gameObject);
    }
    #endregion
    
    /// <summary>
    /// Returns null for a null or incomplete element, or when no object comes back for the prefab
    /// path. A prefab without a BaseEffect gets a plain one added. Because initialize is virtual, a
    /// subclass already on the prefab runs its own setup.
    /// </summary>
    public static BaseEffect createEffect(BaseEffect.Element element)
    {
        BaseEffect result      = null;
        if(null == element || false == element.isPossibleCreate()) { return result; }
        string path = element.skillElement.getPrefabPath(element.casterUnit);
        GameObject gameObject       = ResourceManager.Instance.CreateGameObject(path, element.parentTransform, false);
        if (null == gameObject) { return result; }
        
        result                      = gameObject.GetComponent<BaseEffect>();
        if (null == result)
        {
            result                      = gameObject.AddComponent<BaseEffect>();
        }
        result.initialize(element);
        return result;
    }
    
    /// <summary>
    /// Homing and barrier effects accept only their own target unit; every other type accepts any
    /// unit, including null.
    /// </summary>
    public bool isSuitableTarget(BaseUnit unit)
    {
        bool result     = true;
        switch(element.skillElement.type_detail)
        {
            case SkillDetailType.ACTIVE_HOMING:
            case SkillDetailType.GIMMICK_BARRIER:
                if(unit != element.targetUnit) { result = false;    break; }
                break;
        }
        return result;
    }
    
    public class Element
    {
        #region Constructor
        /// <summary>
        /// Returns early when the skill, remove handler or collide handler is null, which leaves
        /// every property at its default. skillElement then stays null, so isPossibleCreate fails.
        /// The exit handler, resume handler and target may be null.
        /// </summary>
        public Element(BaseSkill skill, Vector3 rotate, Skill.DelegateEvent<BaseEffect> eventHandlerRemove, Skill.DelegateEvent<Collider2D> eventHandlerCollide, Skill.DelegateEvent<Collider2D> eventHandlerExit, Skill.DelegateEvent eventHandlerResume, BaseUnit targetUnit)
        {
            if(null == skill || null == eventHandlerRemove || null == eventHandlerCollide) { return; }
            casterUnit                  = skill.element.casterUnit;
            skillLevel                  = skill.element.skillLevel;
            layer                       = skill.layer;
            parentTransform             = skill.transform;
            skillElement                = skill.element.skillElement;
            
            this.rotate                     = rotate;
            this.eventHandlerRemove         = eventHandlerRemove;
            this.eventHandlerCollide        = eventHandlerCollide;
            this.eventHandlerExit           = eventHandlerExit;
            this.eventHandlerResume         = eventHandlerResume;
            this.targetUnit                 = targetUnit;
        }
        #endregion
        #region Property
        public static_skill_element_item skillElement { get; private set; }
        public int layer { get; private set; }
        public int skillLevel { get; private set; }
        public Vector3 rotate { get; private set; }
        public BaseUnit casterUnit { get; private set; }
        public BaseUnit targetUnit { get; private set; }
        public Transform parentTransform { get; private set; }
        public Skill.DelegateEvent<BaseEffect> eventHandlerRemove { get; private set; }
        public Skill.DelegateEvent<Collider2D> eventHandlerCollide { get; private set; }
        public Skill.DelegateEvent<Collider2D> eventHandlerExit { get; private set; }
        public Skill.DelegateEvent eventHandlerResume { get; private set; }
        #endregion
        #region Predicate
        /// <summary>
        /// A data row, caster and parent are always needed. A target is needed only for
        /// ACTIVE_HOMING, whose path and retargeting read targetUnit.
        /// </summary>
        public bool isPossibleCreate()
        {
            bool result        = false;
            if(null == skillElement || null == casterUnit || null == parentTransform) { return result; }
            if(SkillDetailType.ACTIVE_HOMING == skillElement.type_detail && null == targetUnit)     { return result; }
            result = true;
            return result;
        }
        #endregion
    }
}
