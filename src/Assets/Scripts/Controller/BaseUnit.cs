/*
 * Computes and applies damage and healing for balls and monsters. DamageProcess turns an
 * attacker's hit into a Damage, and Damage(Damage) applies it: the barrier check, the HP change,
 * the damage numbers, then OnDamageEvent, the CheckHp hook and OnChangeHpEvent, in that order.
 * Every stat read goes through UpdateStat, so the buffs of the Skill singleton shape MaxHp,
 * attack, defence, luck and the final damage. Without that singleton the raw fields are used.
 * Damage factors and the critical and dodge chances come from the DataTableManager tables.
 */
using System;
using UnityEngine;

// what balls and monsters share: stats (with the buffs of the skills), HP, taking damage and healing
public class BaseUnit : MonoBehaviour
{
	/// <summary>
	/// labels of damage_factor rows, read through GetDamageFactor
	/// </summary>
	private const string ELEMENTAL_ADVANTAGE = "elemental_advantage";
	private const string ELEMENTAL_DISADVANTAGE = "elemental_disadvantage";
	private const string CRITICAL = "critical";

	public Action<BaseUnit, int> OnChangeHpEvent;
	public Action<BaseUnit, Damage> OnDamageEvent;

	protected int _hp;
	protected int _maxHp;
	protected int _attack;
	protected int _defence;
	protected int _luck;
	protected bool _isPause;
	protected bool _isInvincibility;

	public UnitType unitType { get; protected set; }
	public int ElementalId { get; protected set; }
	public UnitClassType unitClassType { get; protected set; }
	public UnitTribeType unitTribeType { get; protected set; }
	public int level { get; protected set; }
	public int skillLevel { get; protected set; }

	public int Hp
	{
		get { return _hp; }
		// clamped to 0..MaxHp, and MaxHp is the buffed value, so a heal can't lift HP above it and
		// damage can't take it below 0
		set { _hp = Mathf.Clamp(value, 0, MaxHp); }
	}

	public int MaxHp
	{
		get { return (int)UpdateStat(StatType.MAX_HP, _maxHp); }
	}

	public bool IsLive
	{
		get { return _hp > 0; }
	}

	public float remainHpRate
	{
		// HP as a percentage of the buffed MaxHp (30 of 120 gives 25); 0 when MaxHp is 0, so there
		// is no division by zero
		get { return MaxHp > 0 ? _hp * 100f / MaxHp : 0f; }
	}

	public int CurrentAttack
	{
		get { return (int)UpdateStat(StatType.ATTACK, _attack); }
	}

	public bool IsPause
	{
		get { return _isPause; }
	}

	public virtual void Pause()
	{
		_isPause = true;
	}

	public virtual void Resume()
	{
		_isPause = false;
	}

	// a hit of the attacker on this unit: value (or the attacker's attack when 0) times ratio, less defence,
	// times the elemental and critical factors of damage_factor; only: value as it is
	public Damage DamageProcess(GameObject attackerObject, int value, bool only, bool isWeakPoint, float ratio)
	{
		Damage damage = new Damage();
		damage.IsWeakPoint = isWeakPoint;
		BaseUnit attacker = attackerObject == null ? null : attackerObject.GetComponent<BaseUnit>();
		// with only set, or an attacker object that has no BaseUnit, value is applied as given: no
		// defence, element, critical or dodge
		if (only || attacker == null)
		{
			damage.Value = value;
			return damage;
		}

		damage_factor_DataTable.UnitType factorType = attacker.unitType == UnitType.BALL ? damage_factor_DataTable.UnitType.BOLL : damage_factor_DataTable.UnitType.MONSTER;
		float attack = value > 0 ? value : (int)attacker.UpdateStat(StatType.ATTACK_TRIBE, attacker._attack, this);
		float defence = Mathf.Max(0, (int)UpdateStat(StatType.DEFFENCE, _defence));
		// defence is floored at 0 and scales the hit by 100/(100+defence): attack 100, ratio 1 and
		// defence 25 give 100*100/125 = 80
		float result = attack * ratio * 100f / (100f + defence);

		int relation = GetElementalRelation(attacker.ElementalId, ElementalId);
		if (relation > 0)
		{
			// the advantage factor is itself buffed by the attacker's ELEMENTAL_BONUS;
			// WeakElementalId set here makes ShowDamage show the weakness message
			result *= (float)attacker.UpdateStat(StatType.ELEMENTAL_BONUS, GetDamageFactor(ELEMENTAL_ADVANTAGE, factorType));
			damage.WeakElementalId = attacker.ElementalId;
		}
		else if (relation < 0)
		{
			result *= GetDamageFactor(ELEMENTAL_DISADVANTAGE, factorType);
		}

		// a weak-point hit is always critical; otherwise the attacker's buffed luck picks a
		// chance, and a chance of 12 means 12 rolls in 100 are below it
		damage.IsCritical = isWeakPoint || UnityEngine.Random.Range(0, 100) < GetCriticalChance((int)attacker.UpdateStat(StatType.LUCK, attacker._luck));
		if (damage.IsCritical)
		{
			result *= GetDamageFactor(CRITICAL, factorType);
		}
		// only a ball target can dodge, using its own buffed luck; a dodged hit keeps its critical
		// flag
		if (unitType == UnitType.BALL && UnityEngine.Random.Range(0, 100) < GetDodgeChance((int)UpdateStat(StatType.LUCK, _luck)))
		{
			damage.IsDodge = true;
		}

		result = (float)UpdateStat(StatType.DAMAGE, result);
		// a hit that lands always does at least 1; a dodge does 0, and Damage() then ignores it
		damage.Value = damage.IsDodge ? 0 : Mathf.Max(1, Mathf.RoundToInt(result));
		return damage;
	}

	public void Damage(Damage damage)
	{
		Damage(damage, true, transform.position);
	}

	public void Damage(Damage damage, bool isShowEffect, Vector3 position)
	{
		// dead, invincible and dodged hits change nothing and raise no events
		if (damage == null || !IsLive || _isInvincibility || damage.IsDodge)
		{
			return;
		}
		// a barrier skill takes the hit
		if (Skill.instance != null && Skill.instance.processBarrier(this))
		{
			return;
		}

		// the events follow the HP change, so listeners see the new _hp; CheckHp gets it before
		// OnChangeHpEvent fires
		Hp = _hp - damage.Value;
		if (isShowEffect)
		{
			ShowDamage(damage, position);
		}
		Util.Invoke(OnDamageEvent, this, damage);
		CheckHp(_hp);
		Util.Invoke(OnChangeHpEvent, this, _hp);
	}

	public void Heal(int value)
	{
		// nothing happens for a dead unit or a value of 0 or less
		if (!IsLive || value <= 0)
		{
			return;
		}

		Hp = _hp + value;
		SingletoneMonobehaviour<EffectManager>.Instance.PushDamageNum(transform.position, value, false, true, unitType == UnitType.BALL);
		Util.Invoke(OnChangeHpEvent, this, _hp);
	}

	/// <summary>
	/// hook called after each applied hit with the new HP; MonsterController plays its hit
	/// animation here
	/// </summary>
	protected virtual void CheckHp(int hp)
	{
	}

	/// <summary>
	/// the stat goes in and comes out as object, and each caller casts the result back to the type
	/// it passed in
	/// </summary>
	protected object UpdateStat(StatType statType, object stat, BaseUnit comparisonTargetUnit = null)
	{
		if (Skill.instance == null)
		{
			return stat;
		}
		return Skill.updateStat(statType, this, stat, comparisonTargetUnit);
	}

	private void ShowDamage(Damage damage, Vector3 position)
	{
		EffectManager effectManager = SingletoneMonobehaviour<EffectManager>.Instance;
		effectManager.PushDamageNum(position, damage, unitType == UnitType.BALL);
		// every weak-point hit is also critical, so the sniping message replaces the critical one
		if (damage.IsWeakPoint)
		{
			effectManager.ShowSnipingMessage(position);
		}
		else if (damage.IsCritical)
		{
			effectManager.ShowCriticalMessage(position);
		}
		if (damage.WeakElementalId > 0)
		{
			effectManager.ShowHitWeaknessMessage(damage.WeakElementalId, position);
		}
	}

	private static float GetDamageFactor(string label, damage_factor_DataTable.UnitType factorType)
	{
		float factor = Singletone<DataTableManager>.Instance.damage_factor_Datatable.GetDataValue(label, factorType);
		// a missing or non-positive factor counts as 1, which leaves the damage unchanged
		return factor > 0f ? factor : 1f;
	}

	// critical_avoid_factor: the best row whose point the luck reaches
	private static int GetCriticalChance(int luck)
	{
		// the best chance among rows whose point the luck reaches, 0 when none does: with rows
		// (10, 5) and (20, 12), luck 15 gives 5 and luck 25 gives 12
		int chance = 0;
		foreach (static_critical_avoid_factor_item item in Singletone<DataTableManager>.Instance.damage_critical_avoid_DataTable.List)
		{
			if (item.ball_critical_point <= luck && chance < item.ball_critical_chance)
			{
				chance = item.ball_critical_chance;
			}
		}
		return chance;
	}

	private static int GetDodgeChance(int luck)
	{
		// same rule as GetCriticalChance, on the dodge columns
		int chance = 0;
		foreach (static_critical_avoid_factor_item item in Singletone<DataTableManager>.Instance.damage_critical_avoid_DataTable.List)
		{
			if (item.ball_dodge_point <= luck && chance < item.ball_dodge_chance)
			{
				chance = item.ball_dodge_chance;
			}
		}
		return chance;
	}

	// 1 when the attacker's element is strong against the target's, -1 when weak, else 0:
	// water beats fire, fire beats wind, wind beats earth, earth beats water; light and dark beat each other
	private static int GetElementalRelation(int attackerElementalId, int targetElementalId)
	{
		if (IsStrongElemental(attackerElementalId, targetElementalId))
		{
			return 1;
		}
		if (IsStrongElemental(targetElementalId, attackerElementalId))
		{
			return -1;
		}
		return 0;
	}

	private static bool IsStrongElemental(int elementalId, int otherElementalId)
	{
		// ids outside this switch never win, so their relation with every element is 0
		switch (elementalId)
		{
		case 1:
			return otherElementalId == 4;
		case 2:
			return otherElementalId == 1;
		case 3:
			return otherElementalId == 2;
		case 4:
			return otherElementalId == 3;
		case 5:
			return otherElementalId == 6;
		case 6:
			return otherElementalId == 5;
		}
		return false;
	}
}
