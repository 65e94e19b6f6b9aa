/// <summary>
/// Skill categories active, passive and leader, numbered from 1 with no zero member.
/// </summary>
public enum SKILL_TYPE
{
    ACTIVE = 1,
    PASSIVE = 2,
    LEADER = 3,
}
