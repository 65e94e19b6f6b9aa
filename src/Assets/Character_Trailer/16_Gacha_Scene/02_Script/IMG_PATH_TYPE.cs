// the image folders Util.Get_ImgPath knows
public enum IMG_PATH_TYPE
{
    MONSTER = 0,
    BALL = 1,
    BALL_THUMBNAIL = 2,
    BALL_TYPE = 3,
    BALL_CONTROLLER = 4,
    ELEMENTAL = 5,
    RARITY = 6,
    STATUS_ICON = 7,
    WEAK_ICON = 8,
    EQUIP = 9,
    MATERIAL = 10,
    BOX_IMAGE = 11,
    WELLET = 12,
    IMG_FONT = 13,
    GACHA = 14,
    BANNER = 15,
    ADVENTURE = 16,
    ZONE = 17,
    STAGE_BG = 18,
    /// <summary>
    /// Values run from 0 to 19 with no gaps; appending new kinds after GIMMIK keeps every existing
    /// number unchanged.
    /// </summary>
    GIMMIK = 19,
}
