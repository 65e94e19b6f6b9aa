/// <summary>
/// Stage kinds numbered 0 to 3, with BASE as the zero default.
/// </summary>
public enum STAGE_TYPE
{
    BASE = 0,
    MULTY = 1,
    EVENT = 2,
    ADVENTURE = 3,
}
