/// <summary>
/// Serializable holder with just an integer retcode field.
/// </summary>
[System.Serializable]
public class getEndAchievementPage
{
    public int                  retcode;
}
