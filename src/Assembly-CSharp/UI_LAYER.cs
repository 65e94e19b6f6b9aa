/// <summary>
/// UI layers: LOBBY is zero, the default, and IN_GAME is one.
/// </summary>
public enum UI_LAYER
{
    LOBBY = 0,
    IN_GAME = 1,
}
