/*
 * Indexes adventure info rows by adventure_info_id. Initialize rebuilds the index from List, and
 * SaveData adds to both.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class adventure_table_DataTable : BaseDataTable {
	public List<static_adventure_info_item> List = new List< static_adventure_info_item >();

	[NonSerialized]
	readonly Dictionary< int, static_adventure_info_item > _dictionary = new Dictionary< int, static_adventure_info_item >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( static_adventure_info_item item in List )
		{
			_dictionary.Add( item.adventure_info_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_adventure_info_item item = (static_adventure_info_item)obj;

		List.Add( item );
		_dictionary.Add( item.adventure_info_id, item );
	}	

	public static_adventure_info_item GetData(int adventure_id)
	{
		// The value looked up is the adventure_info_id key, whatever the parameter is called. It
		// returns null when that key is absent.
		if(_dictionary.ContainsKey( adventure_id ))
		{
			return _dictionary[ adventure_id ];
		}

		return null;
	}
}
