/*
 * Stores login bonus rows in List and indexes them by ID in the non-serialized _dictionary, which
 * Initialize rebuilds and SaveData extends. GetData always returns a new list, never null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LoginBonuses_DataTable : BaseDataTable {
	public List<LoginBonuses_item> List = new List<LoginBonuses_item>();
	
	[NonSerialized]
	readonly Dictionary< int, LoginBonuses_item > 	_dictionary = new Dictionary<int, LoginBonuses_item>();
	
	public override void Initialize()
	{
		_dictionary.Clear();
		
		foreach( LoginBonuses_item item in List )
		{
			_dictionary.Add( item.ID, item );
		}
	}
	
	public override void SaveData(object obj)
	{
		LoginBonuses_item item = (LoginBonuses_item)obj;
		
		List.Add( item );
		_dictionary.Add( item.ID, item );
	}
	
	public List<LoginBonuses_item> GetData(int iID)
	{
		List<LoginBonuses_item> list = new List<LoginBonuses_item>();
		
		foreach (var item in _dictionary) 
		{
			// Each row is kept when it Equals the row stored under iID. If iID is absent, nothing
			// matches and the list comes back empty. If iID is 3 and present, the list holds that
			// row plus any other row equal to it.
			if(_dictionary.ContainsKey(iID) && _dictionary[iID].Equals(item.Value))
			{
				list.Add(item.Value);
			}
		}
		return list;
	}	
}
