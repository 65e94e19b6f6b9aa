/*
 * Keeps a clock made of an origin DateTime plus Unity's real time since startup, so Now advances
 * with real time whatever the time scale is. The origin comes from the device clock on first use,
 * or from Set_ServerTime, which can be called at any point to set it again. The delay, range and
 * countdown helpers all measure against Now.
 */
using System;
using UnityEngine;

public class TimeManager : SingletoneMonobehaviour<TimeManager>
{
    // the clock at game time 0: it runs with the game's (simulated) time, from the device clock until the server sets it
    DateTime? _origin;

    /// <summary>
    /// Unity's scaled time for the last frame, unlike the real time that Now uses.
    /// </summary>
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }

    public void Set_ServerTime(DateTime serverTime)
    {
        // If the server reports 12:00:00 at 30 s after startup, the origin becomes 11:59:30, and
        // Now at 40 s gives 12:00:10.
        _origin = serverTime - TimeSpan.FromSeconds(Time.realtimeSinceStartup);
    }

    public DateTime Now()
    {
        if (_origin == null)
            _origin = DateTime.Now - TimeSpan.FromSeconds(Time.realtimeSinceStartup);
        return _origin.Value + TimeSpan.FromSeconds(Time.realtimeSinceStartup);
    }

    public bool Check_Delay(DateTime endTime)
    {
        // True while endTime is still ahead of Now.
        return endTime > Now();
    }

    public bool Check_In_Datetime(DateTime startTime, DateTime endTime)
    {
        DateTime now = Now();
        // Both ends are inclusive.
        return startTime <= now && now <= endTime;
    }

    public string Str_Delay_Time(DateTime endTime)
    {
        TimeSpan left = endTime - Now();

        // Past end times are clamped so the countdown shows 00:00 and never goes negative.
        if (left < TimeSpan.Zero)
            left = TimeSpan.Zero;

        // Whole hours are shown without a cap: 3725 s left gives 1:02:05, and 125 s gives 02:05.
        if (left.TotalHours >= 1)
            return string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);

        return string.Format("{0:00}:{1:00}", left.Minutes, left.Seconds);
    }
}
