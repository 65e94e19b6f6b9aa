/// <summary>
/// Button kinds with NONE at -1; MAX_COUNT 3 counts NEXT, HIGHLIGHT and SKIP.
/// </summary>
public enum endButtonType
{
    NONE = -1,
    NEXT = 0,
    HIGHLIGHT = 1,
    SKIP = 2,
    MAX_COUNT = 3,
}
