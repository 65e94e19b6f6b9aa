/*
 * Indexes daily reward rows by daily_id. GetData returns the rows for a month as a new list, which
 * is empty when the month has none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class daily_reward_DataTable : BaseDataTable {
	public List<static_daily_reward_item> List = new List< static_daily_reward_item >();

	[NonSerialized]
	readonly Dictionary< int, static_daily_reward_item > 	_dictionary = new Dictionary<int, static_daily_reward_item>();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			// Dictionary.Add throws if two rows share a daily_id.
			_dictionary.Add( item.daily_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_daily_reward_item item = (static_daily_reward_item)obj;
		
		List.Add( item );
		_dictionary.Add( item.daily_id, item );
	}

	public List<static_daily_reward_item> GetData(int month)
	{
		List<static_daily_reward_item> list = new List<static_daily_reward_item>();
		
		foreach (var item in _dictionary) 
		{
			if(month == item.Value.month)
				list.Add(item.Value);
		}
		return list;
	}
}
