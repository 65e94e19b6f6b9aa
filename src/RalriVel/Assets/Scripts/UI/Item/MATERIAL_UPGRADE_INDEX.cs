// static_materials_up upgrade_type
public enum MATERIAL_UPGRADE_INDEX
{
    /// <summary>
    /// Values start at 1, so an upgrade_type of 0 matches no member.
    /// </summary>
    ATTACK = 1,
    DEFENCE = 2,
    HP = 3,
    SPEED = 4,
    LUCK = 5,
    ALL_STATUS = 6,
    ACTIVE_SKILL = 7,
}
