// the kinds of lobby notice messages (notice_info.type)
public enum NOTICE_TYPE
{
    SYSTEM = 0,
    EVENT = 1,
    BUF = 2,
}
