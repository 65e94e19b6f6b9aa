/*
 * Groups limit rows by their type field into lists, built from List by Initialize or one row at a
 * time by SaveData. Get_Limite_Value reads the type 2 group by position, and Get_Level_Value scans
 * one type's group for a develop_type and rarity match.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class limit_table_DataTable : BaseDataTable
{
    public List<static_limit_item> List = new List<static_limit_item>();

    [NonSerialized]
    private readonly Dictionary<int, List<static_limit_item>> _dictionary = new Dictionary<int, List<static_limit_item>>();

    public override void Initialize()
    {
        _dictionary.Clear();
        for (int i = 0; i < List.Count; ++i)
        {
            static_limit_item item = List[i];
            if (!_dictionary.ContainsKey(item.type))
                _dictionary.Add(item.type, new List<static_limit_item>());
            _dictionary[item.type].Add(item);
        }
    }

    public override void SaveData(object obj)
    {
        static_limit_item item = obj as static_limit_item;

        if (!_dictionary.ContainsKey(item.type))
            _dictionary.Add(item.type, new List<static_limit_item>());
        _dictionary[item.type].Add(item);
        List.Add(item); 
    }

    public static_limit_item Get_Limite_Value(int limite_index)
    {
        // limite_index is a position in the type 2 list, not a field value. A missing type 2 group
        // or an index out of range throws.
        return _dictionary[2][limite_index];
    }

    /// <summary>
    /// Returns the first match in saved order, or null. An UPGRADE_TYPE with no group throws
    /// KeyNotFoundException.
    /// </summary>
    public static_limit_item Get_Level_Value(UPGRADE_TYPE type, int develop_type, int rarity)
    {
        for (int i = 0; i < _dictionary[(int)type].Count; ++i)
        {
            if (_dictionary[(int)type][i].develop_type == develop_type && _dictionary[(int)type][i].rarity == rarity)
                return _dictionary[(int)type][i];
        }

        return null;
    }

}
