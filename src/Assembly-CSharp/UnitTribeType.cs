/// <summary>
/// Unit tribes numbered 1 to 13 follow NONE, ending with JMV; there is no count member.
/// </summary>
public enum UnitTribeType
{
    NONE = 0,
    EVIL_BEAST = 1,
    MAGIC = 2,
    PLANT = 3,
    EVIL_HUMAN = 4,
    FAIRY = 5,
    GIANT = 6,
    DRAGON = 7,
    BEAST_HUMAN = 8,
    FANTASY_BEAST = 9,
    BIRD = 10,
    HUMAN = 11,
    MACHINE = 12,
    JMV = 13,
}
