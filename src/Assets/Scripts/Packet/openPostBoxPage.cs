/*
 * Serializable holder of an RReward list, a ulong delPresentIdx list and a retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class openPostBoxPage
{
    public List<RReward>        reward_list;
    public List<ulong>          delPresentIdx;
    public int                  retcode;
}
