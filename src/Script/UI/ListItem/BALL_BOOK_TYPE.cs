/// <summary>
/// Three ball-book states, 0 to 2: not viewed, viewed and obtained.
/// </summary>
public enum BALL_BOOK_TYPE
{
    NOT_VIEW_BALL = 0,
    VIEW_BALL = 1,
    GET_BALL = 2,
}
