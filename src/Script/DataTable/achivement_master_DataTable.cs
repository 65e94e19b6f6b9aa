/*
 * Indexes achievement master rows by achievement_id. GetData looks a row up by that key and
 * returns null when it is missing. GetAchievements filters all rows on two enum criteria.
 * Initialize must run after load, because the index is not serialized.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class achivement_master_DataTable : BaseDataTable {
    public const int TUTORIAL_ACHIVEMENT_ID = 1; //매니지드 업적ID(튜토리얼)
	public List<static_achievement_master_item> List = new List< static_achievement_master_item >();

	[System.NonSerialized]
	readonly Dictionary< int, static_achievement_master_item > 	_dictionary = new Dictionary<int, static_achievement_master_item>();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			// Dictionary.Add throws if two rows share an achievement_id.
			_dictionary.Add( item.achievement_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_achievement_master_item item = (static_achievement_master_item)obj;

		List.Add( item );
		_dictionary.Add( item.achievement_id, item );
	}

	public static_achievement_master_item GetData(int achivement_id)
	{
		if( _dictionary.ContainsKey( achivement_id ) )
		{
			return _dictionary[ achivement_id ];
		}

		return null;
	}

	public List<static_achievement_master_item> GetAchievements(Achievement_Play_Type playtype, Achievement_Type achievementtype)
	{
		List<static_achievement_master_item> ar_Achievements = new List<static_achievement_master_item>();

		foreach(static_achievement_master_item pair in _dictionary.Values)
		{
			// Rows store play_type and achievement_type as ints, so both enums are cast before
			// comparing. A row is included only when both values match.
			if(pair.play_type == (int)playtype && pair.achievement_type == (int)achievementtype)
			{
				ar_Achievements.Add(pair);
			}
		}

		return ar_Achievements;
	}
}
