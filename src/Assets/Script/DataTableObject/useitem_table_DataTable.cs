/*
 * Keeps item rows keyed by useitem_id. Initialize rebuilds the index from List, and SaveData adds
 * one row to both.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class useitem_table_DataTable : BaseDataTable
{
    public List<static_item_item> List = new List<static_item_item>();

    [NonSerialized] 
    private readonly Dictionary<int, static_item_item> _dictionary = new Dictionary<int, static_item_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.useitem_id, item);
        }
    }
    public override void SaveData(object obj)
    {
        var item = obj as static_item_item;
        List.Add(item);
        // A repeated id throws here after the row is already in List, so List then holds one more
        // row than the index.
        _dictionary.Add(item.useitem_id, item);
    }

    public static_item_item GetData(int id)
    {
        // An unknown id gives null.
        if (_dictionary.ContainsKey(id))
            return _dictionary[id];
        return null;
    }
}
