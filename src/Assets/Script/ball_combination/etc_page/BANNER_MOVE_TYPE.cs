// static_banner event_type: where a lobby banner leads
public enum BANNER_MOVE_TYPE
{
    NOTICE = 1,
    EVENT_STAGE = 2,
    EVENT_GACHA = 3,
    SERIAL_CODE = 4,
}
