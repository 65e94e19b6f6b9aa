/// <summary>
/// Ten named states for a monster group, from NONE to FINISH.
/// </summary>
public enum MonsterGroupState
{
    NONE = 0,
    SPAWN = 1,
    IDLE = 2,
    ATTACK = 3,
    HIT = 4,
    DAMAGE = 5,
    GROGGY = 6,
    RETURN = 7,
    S_IDLE = 8,
    FINISH = 9,
}
