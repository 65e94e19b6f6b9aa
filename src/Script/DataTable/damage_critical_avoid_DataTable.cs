/*
 * Indexes critical and avoid factor rows by id. Initialize rebuilds the index from List, SaveData
 * adds to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class damage_critical_avoid_DataTable : BaseDataTable {
	public List<static_critical_avoid_factor_item> List = new List<static_critical_avoid_factor_item>();

	[NonSerialized]
	readonly Dictionary< int, static_critical_avoid_factor_item > 	_dictionary = new Dictionary< int, static_critical_avoid_factor_item >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
            // Dictionary.Add throws if two rows share an id.
            _dictionary.Add(item.id, item);
		}
	}

	public override void SaveData(object obj)
	{
		static_critical_avoid_factor_item item = (static_critical_avoid_factor_item)obj;

		List.Add( item );
		_dictionary.Add( item.id, item );
	}

	public static_critical_avoid_factor_item GetData(int index)
	{
		if (_dictionary.ContainsKey(index))
		{
			return _dictionary[index];
		}

		return null;
	}
}
