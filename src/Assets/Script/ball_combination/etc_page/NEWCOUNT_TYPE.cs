// the "new" badge counters UserDataManager keeps
public enum NEWCOUNT_TYPE
{
    /// <summary>
    /// Numbered from 0 with no gaps up to EVENT_DUNGEON at 12, thirteen members in all.
    /// </summary>
    NEWBALL = 0,
    NEWEITEM = 1,
    NEWMATERIAL = 2,
    NEWBALL_BOOK = 3,
    MAILBOX = 4,
    REQUEST_FRIEND = 5,
    MONPINPOINT = 6,
    ACHIEVEMENT = 7,
    WEEKACHIEVEMENT = 8,
    ADVENTURE_COMPLATE = 9,
    EVENT_QUEST = 10,
    EVENT_GACHA = 11,
    EVENT_DUNGEON = 12,
}
