using System.Collections.Generic;

// the rewards of the last gacha, shown one by one by the gacha scenes
public static class GachaRewardData
{
    public static List<RReward> mGachaRewardData;
}
