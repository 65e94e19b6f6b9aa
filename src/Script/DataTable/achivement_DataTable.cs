/*
 * Indexes achievement rows by ID. Initialize rebuilds the index from List, and SaveData adds to
 * both. GetAchievements returns a new list of the rows whose Condition equals the requested type.
 * That list is empty when no row matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class achivement_DataTable : BaseDataTable {
	public List<static_achievements_item> List = new List< static_achievements_item >();

	[NonSerialized]
	readonly Dictionary< int, static_achievements_item > 	_dictionary = new Dictionary< int, static_achievements_item >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			_dictionary.Add( item.ID, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_achievements_item item = (static_achievements_item)obj;

		List.Add( item );
		_dictionary.Add( item.ID, item );
	}

	public List<static_achievements_item> GetAchievements( static_achievements_item.ConditionType iConditionType)
	{
		List<static_achievements_item> ar_Achievements = new List<static_achievements_item>();
		
		// Walks the whole index on every call. The result order is the dictionary's enumeration
		// order.
		foreach(static_achievements_item pair in _dictionary.Values)
		{
			if(pair.Condition == iConditionType)
			{
				ar_Achievements.Add(pair);
			}
		}
		
		return ar_Achievements;
	}
}
