/*
 * Serializable holder of an RReward list and an integer retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class getRewardAchievementPage
{
    public List<RReward>        reward_list;
    public int                  retcode;
}
