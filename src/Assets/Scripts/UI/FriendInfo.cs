/// <summary>
/// Friend record of ids, name, comment and leader; only UserLevel starts non-null.
/// </summary>
public class FriendInfo
{
    public ulong UId;
    public string Id;
    public string UserName;
    public string Comment;
    public MonsterInfo LeaderCharacter;
    public ObservableValue<int> UserLevel = new ObservableValue<int>();
}
