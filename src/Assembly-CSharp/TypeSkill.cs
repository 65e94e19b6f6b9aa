/// <summary>
/// Skill kinds; MAX_COUNT equals 4, the number of members before it, NONE included.
/// </summary>
public enum TypeSkill
{
    NONE = 0,
    ACTIVE = 1,
    BUFF = 2,
    FIELD = 3,
    MAX_COUNT = 4,
}
