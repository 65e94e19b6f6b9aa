/*
 * Indexes equipment rows by equip_id. Initialize rebuilds the lookup from the serialized List,
 * SaveData appends one row to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class equip_master_DataTable : BaseDataTable
{
    public List<static_equip_item> List = new List<static_equip_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_equip_item> _dictionary = new Dictionary<int, static_equip_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.equip_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_equip_item item = obj as static_equip_item;
        List.Add(item);
        // Add throws on a repeated equip_id, after the row has already gone into List.
        _dictionary.Add(item.equip_id, item);
    }

    public static_equip_item GetData(int equip_id)
    {
        if (_dictionary.ContainsKey(equip_id))
            return _dictionary[equip_id];
        else
            return null;
    }

}
