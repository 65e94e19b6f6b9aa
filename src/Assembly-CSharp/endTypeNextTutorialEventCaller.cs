/// <summary>
/// Next tutorial event callers: CLICK_BG is 0 and CLICK_HIGHLIGHT is 1; NONE is -1 and MAX_COUNT is
/// 2.
/// </summary>
public enum endTypeNextTutorialEventCaller
{
    NONE = -1,
    CLICK_BG = 0,
    CLICK_HIGHLIGHT = 1,
    MAX_COUNT = 2,
}
