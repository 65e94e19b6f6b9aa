// RReward.type and base_type, the same numbers as COST_TYPE: 8 ball, 9 equipment
public enum REWARD_TYPE
{
    GOLDEN_BALL = 1,
    FRIENDSHIP_POINT = 4,
    MATERIAL = 6,
    MONSTER = 8,
    EQUIP = 9,
    MAIN_FRIENDSHIP_POINT = 11,
    STAR_JEWEL = 12,
    IAP = 13,
}
