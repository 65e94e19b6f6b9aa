/*
 * Indexes achievement rows by stage_id, so each stage has at most one row. Initialize rebuilds the
 * index from the serialized List. GetData returns null for an unknown stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class achieve_master_DataTable : BaseDataTable {
	public List<static_achive_item> List = new List< static_achive_item >();

	[NonSerialized]
	readonly Dictionary< int, static_achive_item > 	_dictionary = new Dictionary< int, static_achive_item >();

	public override void Initialize()
	{
		_dictionary.Clear();
		
		foreach( static_achive_item item in List )
		{
			// Dictionary.Add throws if two rows share a stage_id.
			_dictionary.Add( item.stage_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_achive_item item = (static_achive_item)obj;
		List.Add( item );
		_dictionary.Add( item.stage_id, item );
	}	

	public static_achive_item GetData(int stage_id)
	{
		if (_dictionary.ContainsKey(stage_id))
		{
			return _dictionary[stage_id];
		}
		
		return null;
	}
}
