// the directions a drag may move in
public enum Distrect
{
    NONE = 0,
    LEFT_N_RIGHT = 1,
    UP_N_DOWN = 2,
}
