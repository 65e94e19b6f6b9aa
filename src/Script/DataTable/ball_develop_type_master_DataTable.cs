/*
 * Looks up ball develop rows in two levels: first by develop_type, then by rarity_id. An array of
 * eight dictionaries holds them, one per develop type index. Initialize creates any missing
 * dictionaries and refills them from List. SaveData creates its dictionary on demand. GetData
 * picks the dictionary for the UnitClassType and then looks up the rarity.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ball_develop_type_master_DataTable : BaseDataTable {
	public List<static_ball_develop_type_item> List = new List<static_ball_develop_type_item>();

	[NonSerialized]
	Dictionary<int, static_ball_develop_type_item>[]	_dictionary                = new Dictionary<int, static_ball_develop_type_item>[8];

	public override void Initialize()
	{
		for(int i = 0; i < _dictionary.Length; i++)
		{
			if (_dictionary[i] == null)
				_dictionary[i] = new Dictionary<int, static_ball_develop_type_item>();

			_dictionary[i].Clear();
		}
		
		foreach( static_ball_develop_type_item item in List )
		{
			// A row with develop_type 2 and rarity_id 5 goes to _dictionary[2][5]. A repeated
			// develop_type and rarity pair throws.
			_dictionary[ item.develop_type ].Add( item.rarity_id, item );
		}

	}

	public override void SaveData(object obj)
	{
		static_ball_develop_type_item item = (static_ball_develop_type_item)obj;
		
		List.Add( item );
		if (_dictionary[ item.develop_type ] == null)
		{
			_dictionary[ item.develop_type ] = new Dictionary<int, static_ball_develop_type_item>();
		}
		
		_dictionary[ item.develop_type ].Add( item.rarity_id, item );
	}

	public static_ball_develop_type_item GetData(UnitClassType iDevelopType, int iRarityId)
	{
		// If this slot has not yet been created by Initialize or SaveData, it is null and the
		// ContainsKey call throws.
		Dictionary<int, static_ball_develop_type_item> tempSDevelopTypeDic = _dictionary[(int)iDevelopType];
		if(tempSDevelopTypeDic.ContainsKey(iRarityId))
		{
			return tempSDevelopTypeDic[iRarityId];
		}
		
		return null;
	}
}
