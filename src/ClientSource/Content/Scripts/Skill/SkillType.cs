/*
 * Integer code tables for skills. The SkillSubType values are distinct and fall into groups:
 * rotation directions 1 to 9, fixed or rate ball targets 10 to 15, monster targets 16 to 19,
 * attributes, boss skills 26 to 28, and drop modifiers 29 and 30. SkillType names three skill
 * categories.
 */
using UnityEngine;



public class SkillSubType {
	public const int NONE				= 0;

	public const int ROTATION_TOP		= 1;
	public const int ROTATION_BOTTOM	= 2;
	public const int ROTATION_LEFT		= 3;
	public const int ROTATION_RIGHT		= 4;

	public const int ROTATION_TOP_BOTTOM= 5;
	public const int ROTATION_LEFT_RIGHT= 6;
	public const int ROTATION_CROSS		= 7;
	public const int ROTATION_X			= 8;

	public const int ROTATION_ALL		= 9;

	public const int INGAME_FIX_BALL	= 10;
	public const int ALL_FIX_BALL		= 11;
	public const int RANDOM_FIX_BALL	= 12;

	public const int INGAME_RATE_BALL	= 13;
	public const int ALL_RATE_BALL		= 14;
	public const int RANDOM_RATE_BALL	= 15;

	public const int ALL_FIX_MONSTER	= 16;
	public const int RANDOME_FIX_MONSTER= 17;

	public const int ALL_RATE_MONSTER	= 18;
	public const int RANDOM_RATE_MONSTER= 19;

	public const int ATTRIBUTE_FIRE			= 20;
	public const int ATTRIBUTE_WATER		= 21;
	public const int ATTRIBUTE_EARTH		= 22;
	public const int ATTRIBUTE_ELECTRIC		= 23;
	public const int ATTRIBUTE_HOLY			= 24;
	public const int ATTRIBUTE_DARK			= 25;
	/// <summary>
	/// EVIL takes 31, after the drop codes, so a check over 20 to 25 alone leaves it out.
	/// </summary>
	public const int ATTRIBUTE_EVIL			= 31;

	public const int BOSS_SKILL_1			= 26;
	public const int BOSS_SKILL_2			= 27;
	public const int BOSS_SKILL_3			= 28;

	public const int DROP_RATE_UP			= 29;
	public const int DROP_COUNT_UP			= 30;
}

/// <summary>
/// Holds only constants here, although it derives from MonoBehaviour.
/// </summary>
public class SkillType : MonoBehaviour {
	public const int ACTIVE_SKILL		= 1;
	public const int LEADER_PASSIVE_SKILL		= 2;
	public const int BALL_PASSIVE_SKILL = 3;
}
