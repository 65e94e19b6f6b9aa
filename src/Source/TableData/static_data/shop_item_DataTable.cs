/*
 * Holds shop item rows by item_id. Initialize rebuilds the lookup from List, SaveData appends one
 * row to both, Clear_Data empties both so the shop list can be loaded again, and GetData returns
 * null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class shop_item_DataTable : BaseDataTable
{
    public List<static_shop_item_item> List = new List<static_shop_item_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_shop_item_item> _dictionary = new Dictionary<int, static_shop_item_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.item_id, item);
        }
    }

    public override void Clear_Data()
    {
        List.Clear();
        _dictionary.Clear();
    }

    public override void SaveData(object obj)
    {
        static_shop_item_item item = obj as static_shop_item_item;
        List.Add(item);
        // Add throws on a repeated item_id, after the row is already in List.
        _dictionary.Add(item.item_id, item);
    }

    public static_shop_item_item GetData(int item_id)
    {
        if (_dictionary.ContainsKey(item_id))
            return _dictionary[item_id];
        else
            return null;
    }
}
