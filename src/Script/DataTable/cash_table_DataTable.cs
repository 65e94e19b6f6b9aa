/*
 * Indexes purchasable cash rows by cash_id. Clear_Data empties both List and the index, so the
 * table can be refilled through SaveData. GetData has two overloads: one is a keyed lookup by
 * cash_id, the other a product ID search over List.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class cash_table_DataTable : BaseDataTable {
	public List<static_cash_item> List = new List< static_cash_item >();

	[NonSerialized]
	readonly Dictionary< int, static_cash_item > 	_dictionary = new Dictionary<int, static_cash_item>();
	
	public override void Initialize()
	{
		_dictionary.Clear();
		
		foreach( var item in List )
		{
			_dictionary.Add( item.cash_id, item );
		}
	}

	/// <summary>
	/// Clears both stores so they stay consistent. Clearing only one would make the next SaveData
	/// of the same cash_id throw, or leave stale lookups.
	/// </summary>
	public override void Clear_Data()
	{
		List.Clear();
		_dictionary.Clear();
	}
	
	public override void SaveData(object obj)
	{
		static_cash_item item = (static_cash_item)obj;
		
		List.Add( item );
		_dictionary.Add( item.cash_id, item );
	}
	
	public static_cash_item GetData(int cash_id)
	{
		if (_dictionary.ContainsKey(cash_id))
		{
			return _dictionary[cash_id];
		}
		
		return null;
	}

	public static_cash_item GetData(string iProductID)
	{
		// Linear search of List on pid_aos. It returns the first match, or null when no row
		// matches.
		foreach(static_cash_item item in List)
		{
			if(item.pid_aos == iProductID)
			{
				return item;
			}
		}
		return null;
	}
}
