/*
 * Serializable row linking a login bonus and day index to one reward.
 */
using System;

[System.Serializable]
public class LoginBonusRewards_item
{
	public int ID;
	public int LoginBonusID;
	public int DayIndex;
	public int RewardType;
	public int RewardID;
	public int RewardCount;
}
