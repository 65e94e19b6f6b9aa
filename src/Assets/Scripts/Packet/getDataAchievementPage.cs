/*
 * Serializable holder of three RAchievement lists (cleared, weekly cleared, weekly not cleared)
 * plus a retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class getDataAchievementPage
{
    public List<RAchievement>   clear_achivement;
    public List<RAchievement>   clear_week_achivement;
    public List<RAchievement>   not_clear_week_achivement;
    public int                  retcode;
}
