/*
 * Keys zone rows by zone_id. Initialize rebuilds the index from List, and SaveData appends a row
 * to both.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class zone_table_DataTable : BaseDataTable
{
    public List<static_zone_item> List = new List<static_zone_item>();

    [NonSerialized] 
    private readonly Dictionary<int, static_zone_item> _dictionary = new Dictionary<int, static_zone_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.zone_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        var item = obj as static_zone_item;
        List.Add(item);
        // A repeated zone_id throws after the row has already been added to List.
        _dictionary.Add(item.zone_id, item);
    }

    public static_zone_item GetData(int zoneid)
    {
        // An unknown zone id gives null.
        if (_dictionary.ContainsKey(zoneid))
            return _dictionary[zoneid];
        return null;
    }
}
