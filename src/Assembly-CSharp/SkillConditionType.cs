/// <summary>
/// Skill conditions: NONE, HP_UNDER, then SAME_ and TARGET_ variants over class, elemental and
/// tribe.
/// </summary>
public enum SkillConditionType
{
    NONE = 0,
    HP_UNDER = 1,
    SAME_CLASS = 2,
    SAME_ELEMENTAL = 3,
    SAME_TRIBE = 4,
    TARGET_CLASS = 5,
    TARGET_ELEMENTAL = 6,
    TARGET_TRIBE = 7,
}
