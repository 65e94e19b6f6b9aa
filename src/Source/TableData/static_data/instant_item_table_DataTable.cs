/*
 * Indexes instant item rows by instant_item_id. Initialize rebuilds the lookup from the serialized
 * List, SaveData appends one row to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class instant_item_table_DataTable : BaseDataTable
{
    public List<static_instant_item_item> List = new List<static_instant_item_item>();

    /// <summary>
    /// Not serialized, so it holds nothing after loading until Initialize fills it from List.
    /// </summary>
    [NonSerialized]
    private readonly Dictionary< int, static_instant_item_item > _dictionary = new Dictionary< int, static_instant_item_item >();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.instant_item_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_instant_item_item item = obj as static_instant_item_item;
        List.Add(item);
        _dictionary.Add(item.instant_item_id, item);
    }

    public static_instant_item_item GetData(int instant_item_id)
    {
        if (_dictionary.ContainsKey(instant_item_id))
            return _dictionary[instant_item_id];
        else
            return null;
    }
}
