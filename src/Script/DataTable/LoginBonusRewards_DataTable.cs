/*
 * Stores login bonus reward rows in List, which is what gets serialized, and indexes them by ID in
 * _dictionary, which is not serialized. After the asset loads, Initialize must run to fill the
 * index. SaveData appends a row to both at once. GetData filters on LoginBonusID rather than on
 * the ID key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LoginBonusRewards_DataTable : BaseDataTable {
	public List<LoginBonusRewards_item> List = new List<LoginBonusRewards_item>();

	[NonSerialized]
	readonly Dictionary< int, LoginBonusRewards_item > 	_dictionary = new Dictionary<int, LoginBonusRewards_item>();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			// Dictionary.Add throws if two rows share an ID.
			_dictionary.Add( item.ID, item );
		}
	}

	public override void SaveData(object obj)
	{
		LoginBonusRewards_item item = (LoginBonusRewards_item)obj;
		
		List.Add( item );
		_dictionary.Add( item.ID, item );
	}

	public List<LoginBonusRewards_item> GetData(int iID)
	{
		List<LoginBonusRewards_item> list = new List<LoginBonusRewards_item>();

		// Scans every row. When no row has that LoginBonusID, the result is an empty list, not
		// null.
		foreach (var item in _dictionary) 
		{
			if(item.Value.LoginBonusID == iID)
			{
				list.Add(item.Value);
			}
		}
		return list;
	}
}
