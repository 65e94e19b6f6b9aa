/// <summary>
/// Gates a skill on HP rate and a cooldown timer that advances only while CheckCoolTime is called
/// and passes its checks; on expiry it returns true and keeps the overshoot. The other methods
/// shift, clear or read that timer.
/// </summary>
public class SkillCondition
{
    private float waitTime;

    public int AnimationType;
    public int ActiveHpRate;
    public int Id;
    public int CoolTime;

    public SkillCondition()
    {
        AnimationType = 1;
        ActiveHpRate = 100;
        Id = 1;
        CoolTime = 30;
    }

    public bool CheckActiveHpRate(int hpRate)
    {
        return this.ActiveHpRate >= hpRate;
    }

    public bool CheckCoolTime(int hpRate, int aStateType = 0)
    {
        if (CheckActiveHpRate(hpRate) == false)
        {
            return false;
        }

        // State 1 blocks firing without advancing the timer; state 3 doubles the cooldown, 30 to
        // 60.
        if (aStateType == 1)
        {
            return false;
        }

        int CheckCoolTime = CoolTime;
        if (aStateType == 3)
        {
            CheckCoolTime *= 2;
        }

        waitTime += (InGameManager.Instance.DeltaTime * InGameManager.Instance.TimeScale);
        if (waitTime >= CheckCoolTime)
        {
            // Subtracting keeps overshoot: 30.4 against 30 leaves 0.4.
            waitTime -= CheckCoolTime;
            return true;
        }
        return false;
    }

    public void CoolTimeDelay(float delayTime)
    {
        waitTime -= delayTime;
    }

    public void ResetTime()
    {
        waitTime = 0;
    }

    public float GetRemainTime()
    {
        return UnityEngine.Mathf.Max(CoolTime - waitTime, 0);
    }

    public float GetCoolTimeRate()
    {
        return 1 - waitTime / CoolTime;
    }
}
