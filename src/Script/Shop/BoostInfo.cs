/*
 * Tracks a ball's boost level for each target and reads each target's cap from the ball's static
 * data. A level that was never set counts as 0, and every cap is 0 without ball data. The next
 * level and its boost value are both capped at the maximum.
 */
using System.Collections.Generic;

public class BoostInfo
{
    static_ball_item _ballData;
    Dictionary<BALL_BOOST_TARGET, int> _levels = new Dictionary<BALL_BOOST_TARGET, int>();

    public BoostInfo(static_ball_item ballData)
    {
        _ballData = ballData;
    }

    public void SetLevel(BALL_BOOST_TARGET target, int boostLevel)
    {
        _levels[target] = boostLevel;
    }

    public int GetLevel(BALL_BOOST_TARGET target)
    {
        int boostLevel;
        return _levels.TryGetValue(target, out boostLevel) ? boostLevel : 0;
    }

    public int GetMaxLevel(BALL_BOOST_TARGET target)
    {
        if (_ballData == null)
            return 0;

        switch (target)
        {
            case BALL_BOOST_TARGET.HP: return _ballData.boost_max_hp;
            case BALL_BOOST_TARGET.ATTACK: return _ballData.boost_max_attack;
            case BALL_BOOST_TARGET.DEFENCE: return _ballData.boost_max_defence;
            case BALL_BOOST_TARGET.TECH: return _ballData.boost_max_tech;
            // Any target not matched above reads the luck cap.
            default: return _ballData.boost_max_luck;
        }
    }

    public bool IsBoostMax(BALL_BOOST_TARGET target)
    {
        return GetLevel(target) >= GetMaxLevel(target);
    }

    public int GetNextLevel(BALL_BOOST_TARGET target)
    {
        // Never passes the cap: level 4 with a max of 5 gives 5, and level 5 gives 5 again.
        return System.Math.Min(GetLevel(target) + 1, GetMaxLevel(target));
    }

    public int GetNextBoostValue(BALL_BOOST_TARGET target)
    {
        return Singletone<DataTableManager>.Instance.ball_boost_DataTable.GetBoostValue(target, GetNextLevel(target));
    }
}
