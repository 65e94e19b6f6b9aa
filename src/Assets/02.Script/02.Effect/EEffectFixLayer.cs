// the layer an effect is kept on
public enum EEffectFixLayer
{
    NONE = 0,
    UI = 1,
    POPUP = 2,
    INGAME = 3,
}
