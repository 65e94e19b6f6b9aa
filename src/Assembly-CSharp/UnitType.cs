/// <summary>
/// Unit kinds: BALL is zero, the default, and MONSTER is one.
/// </summary>
public enum UnitType
{
    BALL = 0,
    MONSTER = 1,
}
