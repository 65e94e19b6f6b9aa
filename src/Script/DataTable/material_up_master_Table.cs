/*
 * Holds two tables and their row type. Material_Up_DataTable indexes upgrade rows by upgrade_id
 * and returns null for an unknown ID. Upgrade_Material_table_DataTable has empty Initialize and
 * SaveData, so its rows come only from the serialized List. It searches that List for the first
 * cost list matching a where and rarity pair.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Material_Up_DataTable : BaseDataTable {
	public List<static_materials_up_item> List = new List<static_materials_up_item>();

	[NonSerialized]
	readonly Dictionary< int, static_materials_up_item > 	_dictionary = new Dictionary< int, static_materials_up_item >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			// Dictionary.Add throws if two rows share an upgrade_id.
			_dictionary.Add( item.upgrade_id, item );
		}
	}

	public override void SaveData(object obj)
	{
		static_materials_up_item item = (static_materials_up_item)obj;

		List.Add( item );
		_dictionary.Add( item.upgrade_id, item );
	}

	public static_materials_up_item GetData(int id)
	{
		if (_dictionary.ContainsKey(id))
		{
			return _dictionary[id];
		}

		return null;
	}
}

[Serializable]
public class Upgrade_Material_table_item
{
	/// <summary>
	/// The @ prefix lets where serve as a field name, and code elsewhere reads it as plain where.
	/// </summary>
	public int @where;
	public int rarity;
	public List<IdCount> cost_list;
}

[Serializable]
public class Upgrade_Material_table_DataTable : BaseDataTable {
	public List<Upgrade_Material_table_item> List = new List< Upgrade_Material_table_item >();

	public override void Initialize()
	{
	}

	/// <summary>
	/// The passed row is discarded, so rows cannot be added at runtime through SaveData.
	/// </summary>
	public override void SaveData(object obj)
	{
	}

	public List<IdCount> GetData(int where, int rarity)
	{
		// Returns the first row matching both where and rarity, or null when none matches. The
		// returned list is the row's own cost_list.
		for (int i=0; i<List.Count; ++i)
		{
			if( List[i].rarity == rarity && List[i].where == where )
			{
				return List[i].cost_list;
			}
		}
		return null;
	}
}
