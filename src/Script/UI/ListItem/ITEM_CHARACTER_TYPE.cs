/// <summary>
/// MY_BALL is 0, so an unset ITEM_CHARACTER_TYPE defaults to MY_BALL.
/// </summary>
public enum ITEM_CHARACTER_TYPE
{
    MY_BALL = 0,
    FRIEND_BALL = 1,
    BALL_BOOK = 2,
}
