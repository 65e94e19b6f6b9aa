// the reward lists of a result (index of reward_icon), and the RReward types Item_Stage_Clear tells apart
public enum Ingame_Reward_Type
{
    BASE = 0,
    LUCKY = 1,
    SLOT = 2,
    GACHA = 3,

    orihalcon = 6,
    ball = 8,
    equipable_item = 9,
}
