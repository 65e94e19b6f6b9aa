// cost and reward types of the tables and packets (cost_type, RReward.type, buy_type): 1 golden ball, 3 coin
public enum COST_TYPE
{
    GOLDEN_BALL = 1,
    COIN = 3,
    MONPIN_POINT = 4,
    STAMINA = 5,
    MATERIAL = 6,

    // names of the golden ball and the coin in older screens
    Gem = GOLDEN_BALL,
    SAPPHIRE = GOLDEN_BALL,
    RUBY = COIN,
}
