/// <summary>
/// Unit classes 1 to 7 follow NONE; MAX is 8, one past the last class.
/// </summary>
public enum UnitClassType
{
    NONE = 0,
    OFFENSIVE = 1,
    HEALTH = 2,
    ASSISTED = 3,
    SKILL = 4,
    SPEED = 5,
    DEFENSE = 6,
    LUCK = 7,
    MAX = 8,
}
