/*
 * Runs one monster in battle. Create reads static_monster by id, instantiates its prefab under the
 * root and fills the BaseUnit stats through SetData. Initialize then resets HP, copies the skill
 * conditions and sets visibility, and Play or PlaySpawn shows the monster. Once
 * SetMonsterState(Run) resets the cool times, Update fires the first ready skill condition while
 * conditions are active, and a ball's collision or trigger goes through HitByBall to DamageProcess
 * and Damage. PlayAnimation and WaitAnimation chain the steps: a skill's effect, the return to
 * Idle and the hiding after Dead each wait for their clip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// a monster of a wave: made from static_monster, spawned by its WaveController, hit by the balls, attacking by its skill conditions
public class MonsterController : BaseUnit
{
	private const string MONSTER_PREFAB_PATH = "Prefab/Monster/{0}.prefab";
	private const string HP_GAUGE_PARAMETER = "Hp";
	private const string WEAKPOINT_PREFAB_PATH = "Prefab/Effect/prefab_eff_weakpoint.prefab";

	[SerializeField]
	private MonsterEffectList _effectList = new MonsterEffectList();
	// where a boss shows its weak point (local positions; none: no weak point)
	[SerializeField]
	private Vector3[] _weakpointPositions = new Vector3[0];

	protected int mCurrentSkillID;
	/// <summary>
	/// the index given by the creator; it is passed back with the score and item-spawn calls
	/// </summary>
	protected int mCreateIndex;
	protected uint mHitScorePoint;
	protected uint mKillScorePoint;

	private static_monster_item _monsterData;
	private MonsterState _monsterState = MonsterState.None;
	private bool _isActiveSkillCondition;
	/// <summary>
	/// true while a skill animation plays, so CheckHp doesn't replace it with the hit animation
	/// </summary>
	private bool _isAttacking;
	private List<SkillCondition> _skillConditions = new List<SkillCondition>();
	private Animator _animator;
	private Animator _hpGauge;
	private MonsterStatus _monsterStatus;
	private SkillCountController _skillCountController;
	private WeakpointController _weakpoint;

	public int MonsterId { get; private set; }
	public MonsterType MonsterType { get; private set; }

	public MonsterEffectList EffectList
	{
		get { return _effectList; }
	}

	public bool IsActive
	{
		get { return gameObject.activeSelf; }
	}

	public static GameObject Create(int createIndex, int monsterId, Transform root, Vector3 position)
	{
		static_monster_item monsterData = Singletone<DataTableManager>.Instance.monster_master_DataTable.GetData(monsterId);
		// an unknown id or a prefab that fails to load yields null; a prefab without this
		// component comes back with no data set
		if (monsterData == null)
		{
			return null;
		}

		GameObject goMonster = Util.SettingGameObject(root, string.Format(MONSTER_PREFAB_PATH, monsterData.resource_name));
		if (goMonster == null)
		{
			return null;
		}
		goMonster.transform.localPosition = position;

		MonsterController controller = goMonster.GetComponent<MonsterController>();
		if (controller == null)
		{
			JJDebug.LogError("No MonsterController in " + monsterData.resource_name);
			return goMonster;
		}
		controller.mCreateIndex = createIndex;
		controller.SetData(monsterData);
		return goMonster;
	}

	private void SetData(static_monster_item monsterData)
	{
		_monsterData = monsterData;
		MonsterId = monsterData.monster_id;
		MonsterType = (MonsterType)monsterData.boss_type;
		unitType = UnitType.MONSTER;
		ElementalId = monsterData.elemental_id;
		unitTribeType = (UnitTribeType)monsterData.tribe_type;
		unitClassType = (UnitClassType)monsterData.develop_type;
		level = monsterData.monster_level;
		// the stats are the table's raw values; buffs apply when they are read through UpdateStat
		skillLevel = 1;
		_maxHp = monsterData.hp;
		_attack = monsterData.atk;
		_defence = monsterData.def;
		_luck = monsterData.luck;
		_hp = _maxHp;
	}

	public void Initialize(int index)
	{
		// SetData must have run first; here HP starts at the buffed MaxHp, not the raw one
		_hp = MaxHp;
		_monsterState = MonsterState.None;
		_isActiveSkillCondition = false;
		_isAttacking = false;
		_skillConditions.Clear();
		if (_monsterData != null && _monsterData.skill_condition != null)
		{
			// each monster counts its own cool times
			foreach (SkillCondition condition in _monsterData.skill_condition)
			{
				SkillCondition copy = new SkillCondition();
				copy.AnimationType = condition.AnimationType;
				copy.ActiveHpRate = condition.ActiveHpRate;
				copy.Id = condition.Id;
				copy.CoolTime = condition.CoolTime;
				_skillConditions.Add(copy);
			}
		}
		if (_monsterStatus != null)
		{
			_monsterStatus.Set(ElementalId, level);
		}
		// a multi boss shows its parts itself; the others wait for their spawn
		SetActive(MonsterType == MonsterType.MultiBoss);
	}

	public void SetHitScorePoint(uint iScore)
	{
		mHitScorePoint = iScore;
	}

	public void SetKillScorePoint(uint iScore)
	{
		mKillScorePoint = iScore;
	}

	public uint GetHitScorePoint()
	{
		return mHitScorePoint;
	}

	public int GetCreateIndex()
	{
		return mCreateIndex;
	}

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetActiveSkillContition(bool isActive)
	{
		_isActiveSkillCondition = isActive;
		if (!isActive && _skillCountController != null)
		{
			_skillCountController.ClearNum();
		}
	}

	public void SetInvincibility(bool isInvincibility)
	{
		_isInvincibility = isInvincibility;
	}

	public void SetHpGauge(Animator hpGauge)
	{
		_hpGauge = hpGauge;
	}

	public void SetMonsterState(MonsterState state)
	{
		_monsterState = state;
		OnChangeState(state);
	}

	public MonsterState GetMonsterState()
	{
		return _monsterState;
	}

	protected virtual void OnChangeState(MonsterState state)
	{
		// only the change to Run restarts the skill cool times, so a monster starts counting when
		// it starts fighting
		if (state != MonsterState.Run)
		{
			return;
		}
		foreach (SkillCondition condition in _skillConditions)
		{
			condition.ResetTime();
		}
	}

	// shows the monster, with the effect when one is named
	public void Play(string effectName = null, Action onFinish = null)
	{
		SetActive(true);
		PlayAnimation(AnimationType.Idle);
		ShowWeakpoint();
		// with no effect, or one that can't be shown, onFinish runs at once so the caller's chain
		// goes on
		if (string.IsNullOrEmpty(effectName) || SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition(effectName, transform.position, onFinish) == null)
		{
			Util.Invoke(onFinish);
		}
	}

	public void PlaySpawn(Action onFinish = null)
	{
		PlayAnimation(AnimationType.Spawn, () =>
		{
			PlayAnimation(AnimationType.Idle);
			Util.Invoke(onFinish);
		});
	}

	public void Return(Action onFinish)
	{
		SetActiveSkillContition(false);
		// conditions are turned off first so no skill starts during the return animation
		PlayAnimation(AnimationType.S_Idle, onFinish);
	}

	public void PlayAnimation(AnimationType type, Action onFinish = null)
	{
		// with no animator or while inactive, onFinish runs at once, so chains such as the death
		// sequence still finish
		if (_animator == null || !gameObject.activeInHierarchy)
		{
			Util.Invoke(onFinish);
			return;
		}

		string stateName = type.ToString();
		// restarts the state from time 0 on layer 0, even if it is already playing
		_animator.Play(stateName, 0, 0f);
		if (onFinish != null)
		{
			StartCoroutine(WaitAnimation(stateName, onFinish));
		}
	}

	private IEnumerator WaitAnimation(string stateName, Action onFinish)
	{
		// waits a frame so the animator has switched to the new state before its info is read
		yield return null;
		while (true)
		{
			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
			// ends when the clip reaches its end or another state has replaced it; onFinish runs
			// in both cases
			if (!stateInfo.IsName(stateName) || stateInfo.normalizedTime >= 1f)
			{
				break;
			}
			yield return null;
		}
		onFinish();
	}

	public void Die(Action onFinishDie)
	{
		// Dead is set at once, so a second call and any later ball hit (HitByBall needs Run) do
		// nothing
		if (_monsterState == MonsterState.Dead)
		{
			return;
		}

		SetMonsterState(MonsterState.Dead);
		SetActiveSkillContition(false);
		InGameManager.Instance.AddMonsterScore(mCreateIndex, mKillScorePoint, transform);
		InGameManager.Instance.CheckInstantItemSpawn(mCreateIndex, transform.position);
		InGameManager.Instance.GetSkillOrb(1, transform);
		PlayAnimation(AnimationType.Dead, () =>
		{
			SetActive(false);
			Util.Invoke(onFinishDie);
		});
	}

	public virtual void Release()
	{
		// also stops pending animation callbacks and the weak-point delay
		StopAllCoroutines();
		OnDamageEvent = null;
		_monsterState = MonsterState.None;
		_isActiveSkillCondition = false;
		_isAttacking = false;
	}

	// the skill of the current attack (the attack animation's event, MonsterControllerLinker)
	public void Attack()
	{
		if (!IsLive || Skill.instance == null)
		{
			return;
		}
		Skill.instance.playSkill(this, mCurrentSkillID, skillLevel - 1);
	}

	protected virtual void Attack(SkillCondition aSkillCondition)
	{
		mCurrentSkillID = aSkillCondition.Id;
		SetActiveSkillContition(false);
		// AnimationType 1..3 maps to Skill_1..Skill_3; 2 gives Skill_1 (2) + 2 - 1 = 3, Skill_2,
		// and values outside are clamped, so 0 plays Skill_1 and 7 plays Skill_3
		AnimationType type = (AnimationType)((int)AnimationType.Skill_1 + Mathf.Clamp(aSkillCondition.AnimationType, 1, 3) - 1);
		_isAttacking = true;
		// conditions stay off for the whole animation; the skill itself plays only when it ends,
		// then the monster goes back to Idle and conditions resume
		PlayAnimation(type, () =>
		{
			_isAttacking = false;
			Attack();
			PlayAnimation(AnimationType.Idle);
			SetActiveSkillContition(true);
		});
	}

	protected override void CheckHp(int hp)
	{
		// skipped while attacking: a hit state would replace the skill state and make
		// WaitAnimation fire the skill early
		if (hp > 0 && !_isAttacking)
		{
			PlayAnimation(AnimationType.Hit, () => PlayAnimation(AnimationType.Idle));
		}
	}

	public void CollisionEnter2D(Collision2D collision)
	{
		Ball ball = collision.gameObject.GetComponent<Ball>();
		if (ball == null || !IsLive)
		{
			return;
		}

		// the contact normal points from the ball to this monster
		Vector2 normal = collision.contactCount > 0 ? -collision.GetContact(0).normal : (Vector2)(ball.Position - transform.position).normalized;
		// the ball bounces off at the monster drop speed times the monster's bounce, or times 1
		// without data
		ball.Bounce(normal, PhysicsManager.Instance.DropSpeedForMonster * (_monsterData != null ? _monsterData.bounce : 1f));
		HitByBall(ball);
	}

	public void TriggerEnter2D(Collider2D collider)
	{
		Ball ball = collider.gameObject.GetComponent<Ball>();
		if (ball == null)
		{
			return;
		}
		// a trigger does not bounce the ball; HitByBall still checks IsLive and Run
		HitByBall(ball);
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		CollisionEnter2D(collision);
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		TriggerEnter2D(collider);
	}

	private void HitByBall(Ball ball)
	{
		// balls only hurt a monster in the Run state
		if (!IsLive || _monsterState != MonsterState.Run)
		{
			return;
		}

		bool isWeakPoint = ball.WeakPointTarget == this;
		if (isWeakPoint)
		{
			// clearing the ball's target makes the weak point count once per pass
			ball.WeakPointTarget = null;
			HitWeakpoint();
		}
		// value 0 makes DamageProcess use the attacker's attack; ratio 1 leaves it unscaled
		Damage damage = DamageProcess(ball.gameObject, 0, false, isWeakPoint, 1f);

		InGameManager inGameManager = InGameManager.Instance;
		inGameManager.AddCombo();
		inGameManager.AddMonsterScore(mCreateIndex, mHitScorePoint, transform);
		inGameManager.AddFieldGuage(1);
		// the mission adds the damage before it is applied, so overkill counts in full
		inGameManager.SetStageMissionValue(StageMissionType.TotalDamage, damage.Value);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(damage.IsCritical ? SOUND_INDEX.se_ball_attack_critical_monster : SOUND_INDEX.se_ball_attack_common_monster_01);

		// the hit is applied after the score and sound, and the ball is told last
		Damage(damage);
		ball.OnHitMonster(this);
	}

	// the weak point at one of the view's positions; a ball through it makes its next hit on this monster a weak-point hit
	private void ShowWeakpoint()
	{
		if (_weakpointPositions.Length == 0 || !IsLive)
		{
			return;
		}
		_weakpoint = Util.SettingGameObject(transform, WEAKPOINT_PREFAB_PATH).GetComponent<WeakpointController>();
		_weakpoint.Init(this);
		// Range(int, int) excludes the upper bound, so the index is always valid
		_weakpoint.Play(_weakpointPositions[UnityEngine.Random.Range(0, _weakpointPositions.Length)]);
	}

	// the weak point shot ends, and another shows after the cool time
	private void HitWeakpoint()
	{
		if (_weakpoint == null)
		{
			return;
		}
		_weakpoint.OnHitEnd();
		// dropping the reference makes a second weak-point hit during the cool time do nothing
		// here
		_weakpoint = null;
		StartCoroutine(DelayShowWeakpoint());
	}

	private IEnumerator DelayShowWeakpoint()
	{
		yield return new WaitForSeconds(StaticValues.Values.DelayCoolTimeAsWeakPoint);
		ShowWeakpoint();
	}

	protected virtual void Update()
	{
		if (_hpGauge != null)
		{
			// the gauge follows HP every frame, whatever the state
			_hpGauge.SetFloat(HP_GAUGE_PARAMETER, remainHpRate / 100f);
		}
		if (_monsterState != MonsterState.Run || !_isActiveSkillCondition || !IsLive || InGameManager.Instance == null)
		{
			return;
		}

		foreach (SkillCondition condition in _skillConditions)
		{
			// HP rate is truncated (49.7 gives 49); the first ready condition in list order
			// attacks, and only one per frame
			if (condition.CheckCoolTime((int)remainHpRate))
			{
				Attack(condition);
				return;
			}
		}
		if (_skillCountController != null && _skillConditions.Count > 0)
		{
			// shows the first condition's remaining time rounded up, so 2.1 seconds shows 3
			_skillCountController.SetNum(Mathf.CeilToInt(_skillConditions[0].GetRemainTime()));
		}
	}

	protected virtual void Awake()
	{
		// the true flag also finds components on inactive children
		_animator = GetComponentInChildren<Animator>(true);
		_monsterStatus = GetComponentInChildren<MonsterStatus>(true);
		_skillCountController = GetComponentInChildren<SkillCountController>(true);
	}
}
