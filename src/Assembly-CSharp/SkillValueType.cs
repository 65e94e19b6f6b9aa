/// <summary>
/// Skill value modes: add a fixed value, add a rate value, or use the fixed value only.
/// </summary>
public enum SkillValueType
{
    NONE = 0,
    ADD_FIX_VALUE = 1,
    ADD_RATE_VALUE = 2,
    ONLY_FIX_VALUE = 3,
}
