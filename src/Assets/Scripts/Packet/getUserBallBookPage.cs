/*
 * Serializable holder of two RBallBook lists, user and helper, plus a retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class getUserBallBookPage
{
    public List<RBallBook>      tbl_user_ball_book;
    public List<RBallBook>      tbl_user_helper_ball_book;
    public int                  retcode;
}
