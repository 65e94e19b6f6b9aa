/*
 * Holds one skill table row and turns its string fields into parsed values before use. initialize
 * resets the condition targets to neutral defaults, then parses collider_value by collider shape,
 * the condition string into a condition type and target, and skill_sub_stat into listSkillStatSub
 * plus linked-skill or interval lists. The getters read skill_stat and listSkillStatSub by level,
 * with the index clamped into range. From value_type and type_detail they derive attack values,
 * effect counts, lifetimes, hit limits and a prefab path. isSuitableCondition then checks units
 * against the parsed condition.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class static_skill_element_item
{
	public int skill_idx;
	public TypeSkill type;
	public SkillDetailType type_detail;
	public SkillPositionType type_position;
	public SkillProperty flag_property;
	public SkillDirection flag_direction;
	public SkillValueType value_type;
	public ColliderType type_collider;
	public int thumbnail_Index;
	public int sound_index;
	public float destory_time;
    public float effect_scale;
	public float collider_enable_time;
	public Vector2 collider_offset;


	public List<float> skill_stat;
	public List<string> skill_sub_stat;

	public string condition;
	public string collider_value;

	/// <summary>
	/// NonSerialized fields are not filled from the table data; initialize and the parse methods
	/// set them.
	/// </summary>
	[NonSerialized]	public int maxStatCount;
	[NonSerialized]	public List<float> listSkillStatSub;
	[NonSerialized] public List<float> listOperationIntervalTime;
	[NonSerialized] public List<int> listLinkSkillIndex;
	[NonSerialized] public List<int> listLinkSkillLevel;
	[NonSerialized]	public List<Vector2> collider_path;
	[NonSerialized]	public float collider_ridius;
	[NonSerialized]	public Vector2 collider_size;
	[NonSerialized]	public float targetUnitHPRate;
	[NonSerialized]	public SkillConditionType conditionType;
	[NonSerialized]	public UnitClassType targetUnitClassType;
	[NonSerialized]	public UnitTribeType targetUnitTribeType;
	[NonSerialized] public int targetUnitElemnet;

	/// <summary>
	/// 기본 초기화 작업, 실제 사용전 반드시 해줘야한다
	/// </summary>
	public void initialize()
	{
		// The defaults are set first so that a missing or malformed condition leaves conditionType
		// at NONE, and isSuitableCondition then passes every target.
		conditionType = SkillConditionType.NONE;
		targetUnitHPRate = 100.0f;
		targetUnitTribeType = UnitTribeType.NONE;
		targetUnitClassType = UnitClassType.NONE;
		targetUnitElemnet = 0;
		
		initialize_Collider();
		initialize_Condition();

		parseStatSub();
	}

	/// <summary>
	/// 스킬 부가 효과 데이터들 서부 파싱.
	/// ':'가 없으면 1:N, 있으면 N:N의 데이터 관계,
	/// </summary>
	public void parseStatSub()
	{
		// With no sub stats, listSkillStatSub stays unset, and getSubStat then returns 0 for every
		// level.
		if (skill_sub_stat == null || skill_sub_stat.Count == 0)
			return;

		// Only the first entry decides the format. If it contains ':', all entries go through the
		// multi-value parser; otherwise each is read as one float, e.g. "3" gives 3.0.
		if (skill_sub_stat[0].IndexOf(':') != -1)
		{
			parseStatSub_MultiValue();
			return;
		}


		listSkillStatSub = new List<float>();

		foreach (var iter in skill_sub_stat)
		{
			if (string.IsNullOrEmpty(iter))
				continue;

			float elementValue = 0.0f;
			// Invariant culture keeps '.' as the decimal separator on every device locale. Entries
			// that fail to parse are dropped, so list positions can shift relative to
			// skill_sub_stat.
			if (!float.TryParse(iter, NumberStyles.Float, CultureInfo.InvariantCulture, out elementValue))
				continue;

			listSkillStatSub.Add(elementValue);
		}
	}

	public void parseStatSub_MultiValue()
	{
		// Only BUF_ESHOCK, BUF_FREEZE, BUF_POISON and DEBUF_POISON have a colon parser; any other
		// type_detail leaves listSkillStatSub unset.
		switch (type_detail)
		{
			case SkillDetailType.BUF_ESHOCK:    
			case SkillDetailType.BUF_FREEZE :   
			case SkillDetailType.BUF_POISON:
				parseStatSub_LinkSkill();
				break;
			case SkillDetailType.DEBUF_POISON:
				parseStatSub_OperationIntervalTime();
				break;
		}
	}

	public void parseStatSub_LinkSkill()
	{
		listSkillStatSub = new List<float>();
		listLinkSkillIndex = new List<int>();
		listLinkSkillLevel = new List<int>();

		foreach (var iter in skill_sub_stat)
		{
			if (string.IsNullOrEmpty(iter))
				continue;

			// Expects value:index:level, e.g. "1.5:2001:3" adds 1.5, 2001 and 3 at the same
			// position in the three lists. An entry with another field count or any unparseable
			// field is skipped whole, which keeps the lists aligned.
			string[] elementValueData = iter.Split(':');

			if (elementValueData.Length != 3)
				continue;

			float elementValue = 0.0f;
			int idx = 0;
			int level = 0;

			if (!float.TryParse(elementValueData[0], NumberStyles.Float, CultureInfo.InvariantCulture, out elementValue))
				continue;
			if (!int.TryParse(elementValueData[1], out idx))
				continue;
			if (!int.TryParse(elementValueData[2], out level))
				continue;
			
			listSkillStatSub.Add(elementValue);
			listLinkSkillIndex.Add(idx);
			listLinkSkillLevel.Add    (level);
		}
	}

	public void parseStatSub_OperationIntervalTime()
	{
		listSkillStatSub = new List<float>();
		listOperationIntervalTime = new List<float>();

		foreach (var iter in skill_sub_stat)
		{
			if (string.IsNullOrEmpty(iter))
				continue;

			string[] elementValueData = iter.Split(':');

			// Exactly three fields are required, yet only the first two are read: "10:0.5:x" adds
			// 10 to listSkillStatSub and 0.5 to listOperationIntervalTime.
			if (elementValueData.Length != 3)
				continue;

			float elementValue = 0.0f;
			float operationTime = 0.0f;

			if (!float.TryParse(elementValueData[0], NumberStyles.Float, CultureInfo.InvariantCulture, out elementValue))
				continue;
			if (!float.TryParse(elementValueData[1], NumberStyles.Float, CultureInfo.InvariantCulture, out operationTime))
				continue;
			
			listSkillStatSub.Add(elementValue);
			listOperationIntervalTime.Add(operationTime);
		}
	}

	public void initialize_Collider()
	{
		// With an empty collider_value, no shape field is set: collider_size and collider_ridius
		// stay zero and collider_path stays null.
		if (string.IsNullOrEmpty(collider_value))
			return;

		switch (type_collider)
		{
			case ColliderType.NONE :
				break;

			case ColliderType.BOX :
				// width ^ height
				string[] size = collider_value.Split('^');
				
				// This is set before the length check, so a value without exactly one '^' still
				// yields a 1x1 box; "2^3" gives (2, 3). Convert.ToSingle throws on non-numeric
				// parts.
				collider_size = Vector2.one;

				if(size.Length != 2)
					break;

				collider_size = new Vector2(Convert.ToSingle(size[0], CultureInfo.InvariantCulture), Convert.ToSingle(size[1], CultureInfo.InvariantCulture));
				break;

			case ColliderType.CIRCLE :
				// A failed parse leaves collider_ridius at 0, because TryParse writes 0 to its out
				// value on failure.
				float.TryParse(collider_value, NumberStyles.Float, CultureInfo.InvariantCulture, out collider_ridius);
				break;

			case ColliderType.POLYGON :
				// use poly colldier
				// idx : poly path
				collider_path = new List<Vector2>();

				// Brackets and spaces are stripped in place, so collider_value itself is
				// rewritten; "[1:2]^[3:4]" becomes "1:2^3:4" and yields the points (1,2) and
				// (3,4).
				collider_value = collider_value.Replace("[", string.Empty);
				collider_value = collider_value.Replace("]", string.Empty);
				collider_value = collider_value.Replace(" ", string.Empty);

				string[] allpos = collider_value.Split('^');

				foreach(string pos in allpos)
				{
					if(string.IsNullOrEmpty(pos))
						continue;

					string[] value = pos.Split(':');
					
					if(value.Length != 2)
					{
						// Malformed points are logged and skipped, so the path can hold fewer
						// points than the data lists.
						JJDebug.LogWarning("Invalid Pos Data : " + pos);
						continue;
					}

					Vector2 newpos = new Vector2(Convert.ToSingle(value[0], CultureInfo.InvariantCulture) , Convert.ToSingle(value[1], CultureInfo.InvariantCulture));
					
					collider_path.Add(newpos);
				}

				break;
		}

	}

	public void initialize_Condition()
	{
		if (string.IsNullOrEmpty(condition))
			return;

		// The format is type^value. Anything without exactly one '^', or whose type is not defined
		// in SkillConditionType, leaves the NONE default.
		string[] data = condition.Split('^');
		if (data.Length != 2)
			return;

		int typeValue = Util.StringToint(data[0]);

		if (!Enum.IsDefined(typeof(SkillConditionType), typeValue))
			return;

		conditionType = (SkillConditionType)typeValue;

		// This must run after conditionType is assigned, because parseConditionValue switches on
		// it to choose the target field.
		parseConditionValue(data[1]);
	}

	public void parseConditionValue(string value)
	{
		switch (conditionType)
		{
			case SkillConditionType.NONE:
				break;

			case SkillConditionType.HP_UNDER:
				// For example, "50" makes isSuitableCondition pass while the target's remainHpRate
				// is at most 50.
				targetUnitHPRate = Util.StringToint(value);
				break;

			case SkillConditionType.SAME_CLASS:
				targetUnitClassType = (UnitClassType)Util.StringToint(value);
				break;

			case SkillConditionType.SAME_ELEMENTAL:
				targetUnitElemnet = Util.StringToint(value);
				break;

			case SkillConditionType.SAME_TRIBE:
				targetUnitTribeType = (UnitTribeType)Util.StringToint(value);
				break;
		}
	}

	public float getStat(int index)
	{
		float stat = 0.0f;
		
		// An empty skill_stat gives 0. Otherwise a level below 0 reads entry 0 and one past the
		// end reads the last entry, e.g. with 3 entries, level 7 reads index 2.
		if (skill_stat.Count == 0)
			return stat;

		if (0 > index)
			index = 0;

		if (skill_stat.Count <= index)
			index = skill_stat.Count-1;

		stat = skill_stat[index];		
		return stat;
	}

	public float getSubStat(int index)
	{
		float stat = 0.0f;
		// Clamping works as in getStat, but over listSkillStatSub, and a null list also gives 0.
		if(listSkillStatSub == null || listSkillStatSub.Count == 0)
			return stat;

		if (0 > index)
			index = 0;

		if (listSkillStatSub.Count <= index)
			index = listSkillStatSub.Count - 1;

		stat = listSkillStatSub[index];
		return stat;
	}

	public int getAttack(int attackValue, int level)
	{
		int attack = attackValue;

		float stat = this.getStat(level);

		// A zero stat returns the input unchanged for every value_type, ONLY_FIX_VALUE included.
		if (stat == 0)
			return attack;

		switch(value_type)
		{
			case SkillValueType.NONE :
				break;
			case SkillValueType.ADD_FIX_VALUE :
				attack = attackValue + (int)stat;
				break;
			case SkillValueType.ADD_RATE_VALUE :
				// The percentage increase is truncated toward zero: attack 100 with stat 25 gives
				// (int)(100 * 1.25) = 125.
				attack = (int)(attackValue * (1.0f + (stat / 100.0f)));
				break;
			case SkillValueType.ONLY_FIX_VALUE :
				attack = (int)stat;
				break;
			default :
				break;
		}

		return attack;
	}

	public float GetSkillAttackScale(int level)
	{
		float stat = getStat(level);

		// Unlike getAttack, there is no zero-stat shortcut, so ADD_FIX_VALUE and ONLY_FIX_VALUE
		// return the raw stat, 0 included, while ADD_RATE_VALUE with stat 20 gives 1.2.
		float scale = 1.0f;

		switch(value_type)
		{
			case SkillValueType.NONE :
				break;
			case SkillValueType.ADD_FIX_VALUE :
                scale = stat;
				break;
			case SkillValueType.ADD_RATE_VALUE :
                scale = 1.0f + (stat / 100.0f);
				break;
			case SkillValueType.ONLY_FIX_VALUE :
                scale = stat;
				break;
			default :
				break;
		}

		return scale;
	}

	public int getEffectCount(int level)
	{
		int effectCount = 1;

		switch(type_detail)
		{
			case SkillDetailType.ACTIVE_BULLET :					// 일정시간마다 미사일이 무작위로 떨어짐
			case SkillDetailType.ACTIVE_HOMING :					// 유도 공격(지정한 대상 유도)
			case SkillDetailType.ACTIVE_SPECIAL_THUNDER:			// 번개
			case SkillDetailType.ACTIVE_SPECIAL_THUNDER_AWAKE : 	// 광폭 번개
			case SkillDetailType.ACTIVE_HEAL_RANDOM :			// 랜덤 HP
				
				// The level's sub stat is truncated to an int count; a count of 0, including when
				// there are no sub stats, keeps the default of one effect.
				int count = (int)getSubStat(level);

				if (count == 0)
					break;

				effectCount = count;

				break;

		}

		return effectCount;
	}


	public float getDestoryTime(int level)
	{
		float destoryTime = 0.0f;

		switch (type_detail)
		{
			case SkillDetailType.BUF_ESHOCK :
			case SkillDetailType.BUF_FREEZE :
			case SkillDetailType.BUF_POISON :
			case SkillDetailType.DEBUF_ESHOCK :
			case SkillDetailType.DEBUF_FREEZE :
			case SkillDetailType.DEBUF_POISON :

				// For these status types, the lifetime is the level's sub stat truncated to a
				// whole number, e.g. 2.7 gives 2.0; other types use the fixed destory_time.
				destoryTime = (int)getSubStat(level);
				break;

			default :

				destoryTime = destory_time;

				break;
		}

		return destoryTime;
	}

	public string getPrefabPath(BaseUnit unit)
	{
		string path = null;

		StringBuilder strBuilder = new StringBuilder();

		strBuilder.Append("Prefab/Effect/prefab_skill_");

		switch (type_detail)
		{
			case SkillDetailType.ACTIVE_HEAL_CURRENT :
			case SkillDetailType.ACTIVE_HEAL_ALL :
			case SkillDetailType.ACTIVE_HEAL_RANDOM :
				strBuilder.Append("HEAL");
				break;

			default :
				// The enum name goes straight into the path, e.g. ACTIVE_BULLET with no flags
				// gives Prefab/Effect/prefab_skill_ACTIVE_BULLET.prefab; the three heal types
				// share HEAL.
				strBuilder.Append(type_detail.ToString());
				break;
		}

		
		// Suffixes follow a fixed order, elemental then _HERO, and unit is read only when
		// USE_ELEMENTAL is set.
		if(isSetFlag(SkillProperty.USE_ELEMENTAL))
		{
			strBuilder.Append("_");
			strBuilder.Append(Util.GetElemental(unit.ElementalId));
		}

		if(isSetFlag(SkillProperty.IS_HERO))
		{
			strBuilder.Append("_HERO");
		}

		strBuilder.Append(".prefab");

		path = strBuilder.ToString();

		return path;
	}

	/// <summary>
	/// 이펙트 생성 주기
	/// </summary>
	public float getCreateEffectIntervalTime()
	{
		float timeGap = 0.0f;
		
		// BUFF type rows return 0 before type_detail is checked.
		if (type == TypeSkill.BUFF)
			return timeGap;

		switch (type_detail)
		{
			case SkillDetailType.ACTIVE_BULLET : 
				timeGap = 0.1f; 
				break;

			case SkillDetailType.ACTIVE_SPECIAL_THUNDER:
			case SkillDetailType.ACTIVE_SPECIAL_THUNDER_AWAKE:
				timeGap = 0.2f;
				break;

			default :
				timeGap = 0.0f; 
				break;
		}

		return timeGap;
	}

	/// <summary>
	/// Each listed direction maps to a z rotation in degrees; NONE or any unlisted value gives
	/// Vector3.zero.
	/// </summary>
	public static Vector3 getRotate(SkillDirection direecDirection)
	{
		Vector3 rotate = Vector3.zero; 

		switch (direecDirection)
		{
			case SkillDirection.DEGREE_000 :
				rotate.z = 0.0f;
				break;
			case SkillDirection.DEGREE_045 :
				rotate.z = 45.0f;
				break;
			case SkillDirection.DEGREE_090 :
				rotate.z = 90.0f;
				break;
			case SkillDirection.DEGREE_135 :
				rotate.z = 135.0f;
				break;
			case SkillDirection.DEGREE_180 :
				rotate.z = 180.0f;
				break;
			case SkillDirection.DEGREE_225 :
				rotate.z = 225.0f;
				break;
			case SkillDirection.DEGREE_270 :
				rotate.z = 270.0f;
				break;
			case SkillDirection.DEGREE_315 :
				rotate.z = 315.0f;
				break;
		}

		return rotate;
	}

	public int getLimitHitCount(int level)
	{
		// Returns -1 for every type except ACTIVE_LASER, whose limit is the level's sub stat, and
		// ACTIVE_WAVE, fixed at 1.
		int limitHitCount = -1;

		switch (type_detail)
		{
			case SkillDetailType.ACTIVE_LASER :
				limitHitCount = (int)getSubStat(level);
				break;

			case SkillDetailType.ACTIVE_WAVE :
				limitHitCount = 1;
				break;
		}

		return limitHitCount;
	}

	public string getUpgradeDesc(float stat, float subStat)
	{
		string upgradeDesc = string.Empty;

		upgradeDesc = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.skill_upgrade_desc_locale, (int)type_detail);

		// The localized template receives the stat truncated to int as {0} and subStat as {1}.
		upgradeDesc = string.Format(upgradeDesc, (int)stat, subStat);

		return upgradeDesc;
	}

	public bool isSetFlag(SkillProperty property)
	{
		// A bitwise test, true when any bit of the given value is also set in flag_property; the
		// SkillDirection overload does the same against flag_direction.
		return (0 != ((int)flag_property & (int)property));
	}
	public bool isSetFlag(SkillDirection direction)
	{
		return (0 != ((int)flag_direction & (int)direction));
	}


	public bool isTargetIsEnemy()
	{
		bool enemy = false;

		switch(type_detail)
		{
			// The listed DEBUF_ types return true; every other type_detail, each BUF_ type
			// included, returns false.
			case SkillDetailType.DEBUF_DECREASE_ATTACK:				//- 디버프(적군)
			case SkillDetailType.DEBUF_DECREASE_DEFENCE:			//- 디버프(적군)
			case SkillDetailType.DEBUF_DECREASE_SKILL_STAT_RATE:
			case SkillDetailType.DEBUF_DECREASE_LUCK:
			case SkillDetailType.DEBUF_DECREASE_SKILL_POINT:
			case SkillDetailType.DEBUF_DECREASE_SPEED:
			case SkillDetailType.DEBUF_DECREASE_COIN_GAIN:
			case SkillDetailType.DEBUF_DECREASE_MAX_HP:
			case SkillDetailType.DEBUF_DECREASE_GEAR_DROP_RATE:
			case SkillDetailType.DEBUF_DECREASE_ITEM_DROP_RATE:
			case SkillDetailType.DEBUF_DECREASE_MATERIAL_DROP_RATE:
			case SkillDetailType.DEBUF_ESHOCK:
			case SkillDetailType.DEBUF_FREEZE:
			case SkillDetailType.DEBUF_POISON:

				enemy = true;
				break;

			default :

				enemy = false;
				break;
		}

		return enemy;
	}

	public bool isBuff()
	{
		bool flag = false;

		switch (type_detail)
		{
			// Covers the BUF_ list plus the same DEBUF_ list that isTargetIsEnemy uses, so every
			// enemy-targeted type also counts as a buff here.
			case SkillDetailType.BUF_INCREASE_ATTACK:					//- 버프(아군)
			case SkillDetailType.BUF_INCREASE_DEFENCE:					//- 버프(아군)
			case SkillDetailType.BUF_INCREASE_ELEMETAL_BONUS:			//- 버프(아군)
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

			case SkillDetailType.DEBUF_DECREASE_ATTACK:				//- 디버프(적군)
			case SkillDetailType.DEBUF_DECREASE_DEFENCE:			//- 디버프(적군)
			case SkillDetailType.DEBUF_DECREASE_SKILL_STAT_RATE:
			case SkillDetailType.DEBUF_DECREASE_LUCK:
			case SkillDetailType.DEBUF_DECREASE_SKILL_POINT:
			case SkillDetailType.DEBUF_DECREASE_SPEED:
			case SkillDetailType.DEBUF_DECREASE_COIN_GAIN:
			case SkillDetailType.DEBUF_DECREASE_MAX_HP:
			case SkillDetailType.DEBUF_DECREASE_GEAR_DROP_RATE:
			case SkillDetailType.DEBUF_DECREASE_ITEM_DROP_RATE:
			case SkillDetailType.DEBUF_DECREASE_MATERIAL_DROP_RATE:
			case SkillDetailType.DEBUF_ESHOCK:
			case SkillDetailType.DEBUF_FREEZE:
			case SkillDetailType.DEBUF_POISON:

				flag = true;
				break;

			default :

				flag = false;
				break;
		}

		return flag;
	}

	public bool isSuitableCondition(BaseUnit targetUnit, BaseUnit comparisonTargetUnit)
	{
		bool flag = true;

		// A null target passes every condition.
		if (null == targetUnit)
			return flag;

		switch (conditionType)
		{
			case SkillConditionType.HP_UNDER :
				flag = targetUnit.remainHpRate <= targetUnitHPRate;
				break;

			case SkillConditionType.SAME_CLASS :
				flag = targetUnit.unitClassType == targetUnitClassType;
				break;

			case SkillConditionType.SAME_ELEMENTAL :
				flag = targetUnit.ElementalId == targetUnitElemnet;
				break;

			case SkillConditionType.SAME_TRIBE :
				// SAME_TRIBE is the only case that reads comparisonTargetUnit instead of
				// targetUnit, and it fails when that unit is null; NONE leaves true.
				if (null == comparisonTargetUnit)
				{
					flag = false;
					break;
				}
				flag = comparisonTargetUnit.unitTribeType == targetUnitTribeType;

				break;
		}

		return flag;
	}

	/// <summary>
	/// 방향성 스킬 여부
	/// </summary>
	/// <returns>방향 플래그가 설정되어 있으면 true</returns>
	public bool hasVariousAngle()
	{
		// Any direction value other than NONE counts as directional.
		return (SkillDirection.NONE != flag_direction);
	}

}
