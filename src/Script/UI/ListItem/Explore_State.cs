/// <summary>
/// NONE is 0, so a default or unset Explore_State reads as NONE.
/// </summary>
public enum Explore_State
{
    NONE = 0,
    PLAYING = 1,
    IN_BOSS = 2,
    COMPLETE = 3,
    GETREWARD = 4,
}
