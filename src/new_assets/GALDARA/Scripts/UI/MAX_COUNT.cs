// keys of UserDataManager.user_max_count
public enum MAX_COUNT
{
    MAX_EQUIP = 0,
    MAX_FRIEND = 1,
}
