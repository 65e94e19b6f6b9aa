/// <summary>
/// Five stat targets numbered 0 to 4 in a fixed order.
/// </summary>
public enum BALL_BOOST_TARGET
{
    HP = 0,
    ATTACK = 1,
    DEFENCE = 2,
    TECH = 3,
    LUCK = 4,
}
