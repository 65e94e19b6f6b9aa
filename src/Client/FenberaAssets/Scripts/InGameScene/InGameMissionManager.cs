/*
 * Keeps per-stage mission counters keyed by mission type and the reset-button timer flags, and
 * turns the counters into comma-joined id and value strings.
 */
using UnityEngine;

public partial class InGameManager
{
	public void ClearStageMission()
	{
		// The Die entry always exists afterwards, so the string getters have at least one entry.
		_stageMissionDatas.Clear();
		_stageMissionDatas.Add(StageMissionType.Die, 0);
	}
	
	public int GetStageMissionValue(StageMissionType type)
	{
		if(_stageMissionDatas.ContainsKey(type))
		{
			return _stageMissionDatas[type];
		}
		return 0;
	}
	
	public string GetStageMissionids()
	{
		string missionIds = string.Empty;
		foreach(StageMissionType id in _stageMissionDatas.Keys)
		{
			// Builds ",a,b" and drops the leading comma; Keys and Values of an unchanged
			// dictionary enumerate in the same order, so ids and values line up.
			missionIds = string.Format("{0},{1}", missionIds, (int)id);
		}
		
		return missionIds.Substring(1);
	}
	
	public string GetStageMissionValues()
	{
		string missionValues = string.Empty;
		foreach(int value in _stageMissionDatas.Values)
		{
			missionValues = string.Format("{0},{1}", missionValues, value);
		}
		return missionValues.Substring(1);
	}	
	
	public void StartResetTime()
	{
		mIsStartResetTime = true;
		mResetTimer = 0;
	}
	
	public void ClearResetTime()
	{
		InGameScene.Instance.InGameUi.ActiveResetButton(false);
		mIsStartResetTime = false;
		mResetTimer = 0;
	}
	
	/// <summary>
	/// Unknown types are added with 0 first. Counter types add one and ignore value, TotalDamage
	/// adds value, UseFieldLevel and Combo keep the highest value seen, and any other type stays at
	/// 0.
	/// </summary>
	public void SetStageMissionValue(StageMissionType type, int value = 1)
	{
		if(!_stageMissionDatas.ContainsKey(type))
		{
			_stageMissionDatas.Add(type, 0);
		}
		switch(type)
		{
				// count.
			case StageMissionType.ChangeBall:
			case StageMissionType.UseInstanceItem:
			case StageMissionType.DestroyGimmick:
			case StageMissionType.UseRail:
			case StageMissionType.HitBumperGimmick:
			case StageMissionType.Die:
			case StageMissionType.KillMonsterByMultiBall:
			case StageMissionType.Continue:
			case StageMissionType.UseActiveSkill:
			case StageMissionType.UseSlotMachine:
			case StageMissionType.UseSpinSpear:
			case StageMissionType.UseSpinBurst:
			case StageMissionType.UseSpinDrift:
			case StageMissionType.UseCurve:
			case StageMissionType.KillMonsterBySpinSpear:
			case StageMissionType.KillMonsterBySpinBurst:
			case StageMissionType.KillMonsterBySpinDrift:
				_stageMissionDatas[type]++;
				break;
				// by damage
			case StageMissionType.TotalDamage:
				_stageMissionDatas[type] += value;
				break;
				// only max. only count.
			case StageMissionType.UseFieldLevel:
			case StageMissionType.Combo:
				if(_stageMissionDatas[type] < value)
				{
					_stageMissionDatas[type] = value;
				}
				break;
		}
	}
}
