/*
 * Indexes ball rows by ball_id. Initialize rebuilds the index from List, and GetData returns null
 * for an unknown ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ball_master_DataTable : BaseDataTable {
	public List<static_ball_item> List = new List< static_ball_item >();

	[NonSerialized]
	readonly Dictionary< int, static_ball_item > 	_dictionary = new Dictionary<int, static_ball_item>();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			_dictionary.Add( item.ball_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_ball_item item = (static_ball_item)obj;

		List.Add( item );
		_dictionary.Add( item.ball_id, item );
	}

	public static_ball_item GetData(int ball_id)
	{
		if (_dictionary.ContainsKey(ball_id))
		{
			return _dictionary[ball_id];
		}
		
		return null;
	}
}
