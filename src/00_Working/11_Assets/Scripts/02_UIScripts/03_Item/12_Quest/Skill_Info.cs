/// <summary>
/// Plain data holder: a skill's id and level plus three strings, with no logic.
/// </summary>
public class Skill_Info
{
    public int Skill_Id;
    public int Skill_Level;
    public string Skill_Name;
    public string Skill_Infomation;
    public string Skill_Thumbnail;
}
