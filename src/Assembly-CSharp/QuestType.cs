/// <summary>
/// Quest kinds; Normal and Stage alias Single, and Multi_Quick aliases Multi_Random.
/// </summary>
public enum QuestType
{
    Single = 0,
    Multi_Random = 1,
    Multi_Friend = 2,
    Event = 3,
    Normal = Single,
    Stage = Single,
    Multi_Quick = Multi_Random,
}
