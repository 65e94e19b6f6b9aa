/// <summary>
/// Sort keys span -1 to 7, and the language members reuse values 0 to 2.
/// </summary>
public enum SORT_INDEX
{
    BASE = -1,
    GETTIME = 0,
    ATTACK = 1,
    HP = 2,
    SPEED = 3,
    ELEMENT = 4,
    RARITY = 5,
    SPIN = 6,
    AUTO = 7,
    KOREA = 0,
    JAPAN = 0,
    ENGLISH = 1,
    END = 2,
}
