/// <summary>
/// Skill position kinds: caster, screen, target or in-game position, with NONE as zero.
/// </summary>
public enum SkillPositionType
{
    NONE = 0,
    CASTER = 1,
    SCREEN = 2,
    TARGET = 3,
    INGAME_POSITION = 4,
}
