/// <summary>
/// Two placement choices: NONE is 0, CENTER is 1.
/// </summary>
public enum EEffectFixPos
{
    NONE = 0,
    CENTER = 1,
}
