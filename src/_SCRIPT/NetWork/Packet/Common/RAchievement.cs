/// <summary>
/// One achievement record, Serializable so Unity can serialize its public fields.
/// </summary>
[System.Serializable]
public class RAchievement
{
    public int id;
    public int week_id;
    public string is_reward_clear;      // "y" / "n"
}
