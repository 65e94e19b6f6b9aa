/// <summary>
/// Stat identifiers numbered 0 to 15, covering combat stats, coin gain, drop rates, tribe attack
/// and score effect, with NONE as zero.
/// </summary>
public enum StatType
{
    NONE = 0,
    ATTACK = 1,
    DEFFENCE = 2,
    ELEMENTAL_BONUS = 3,
    SKILL_STAT = 4,
    LUCK = 5,
    SKILL_POINT = 6,
    SPEED = 7,
    MAX_HP = 8,
    DAMAGE = 9,
    COIN_GAIN = 10,
    GEAR_DROP_RATE = 11,
    ITEM_DROP_RATE = 12,
    MATERIAL_DROP_RATE = 13,
    ATTACK_TRIBE = 14,
    SCORE_EFFECT = 15,
}
