using System;
using UnityEngine;

public class TimeManager : SingletoneMonobehaviour<TimeManager>
{
    TimeSpan _serverOffset = TimeSpan.Zero;

    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }

    public void Set_ServerTime(DateTime serverTime)
    {
        _serverOffset = serverTime - DateTime.Now;
    }

    public DateTime Now()
    {
        return DateTime.Now + _serverOffset;
    }

    public bool Check_Delay(DateTime endTime)
    {
        return endTime > Now();
    }

    public bool Check_In_Datetime(DateTime startTime, DateTime endTime)
    {
        DateTime now = Now();
        return startTime <= now && now <= endTime;
    }

    public string Str_Delay_Time(DateTime endTime)
    {
        TimeSpan left = endTime - Now();

        if (left < TimeSpan.Zero)
            left = TimeSpan.Zero;

        if (left.TotalHours >= 1)
            return string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);

        return string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds);
    }
}
