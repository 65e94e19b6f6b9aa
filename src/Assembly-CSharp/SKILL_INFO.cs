/// <summary>
/// Skill fields numbered 0 to 6 in order, from TYPE through VALUE.
/// </summary>
public enum SKILL_INFO
{
    TYPE = 0,
    ID = 1,
    LEVEL = 2,
    THUMBNAIL_PATH = 3,
    NAME = 4,
    INFOMATION = 5,
    VALUE = 6,
}
