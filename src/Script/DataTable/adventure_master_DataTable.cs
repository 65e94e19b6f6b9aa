/*
 * Indexes adventure rows by adventure_id. GetData is a keyed lookup that returns null when the key
 * is missing. GetData_in_Boss instead scans for a boss ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class adventure_master_DataTable : BaseDataTable {
	public List<static_adventure_item> List = new List< static_adventure_item >();

	[NonSerialized]
	readonly Dictionary< int, static_adventure_item > _dictionary = new Dictionary< int, static_adventure_item >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( static_adventure_item item in List )
		{
			_dictionary.Add( item.adventure_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_adventure_item item = (static_adventure_item)obj;

		List.Add( item );
		_dictionary.Add( item.adventure_id, item );
	}	

	public static_adventure_item GetData_in_Boss(int bossid)
	{
		// Linear scan that returns the first row, in dictionary enumeration order, whose
		// boss_id_list equals bossid. It returns null when no row matches.
		foreach(var item in _dictionary)
		{
			if(item.Value.boss_id_list == bossid )
			{
				return item.Value;
			}
		}

		return null;
	}

	public static_adventure_item GetData(int adventure_id)
	{
		if(_dictionary.ContainsKey( adventure_id ))
		{
			return _dictionary[ adventure_id ];
		}

		return null;
	}
}
