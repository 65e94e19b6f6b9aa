using UnityEngine;
using System;

[System.Serializable]
public class RUserBuff
{
    /// <summary>
    /// time is the moment the effect ends; value is the increase applied.
    /// </summary>
    public int status_type;  //	사용효과 종류
    public DateTime time;            //	사용효과 종료 시간
    public int value;            //	증가치 
}
