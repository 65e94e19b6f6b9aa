/*
 * Indexes gimmick rows by gimmick_id. Initialize rebuilds the lookup from the serialized List,
 * SaveData appends one row to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class gimmick_table_DataTable : BaseDataTable
{
    public List<static_gimmick_item> List = new List<static_gimmick_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_gimmick_item> _dictionary = new Dictionary<int, static_gimmick_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // Add throws ArgumentException if two rows share a gimmick_id.
            _dictionary.Add(item.gimmick_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_gimmick_item item = obj as static_gimmick_item;
        List.Add(item);
        _dictionary.Add(item.gimmick_id, item);
    }

    public static_gimmick_item GetData(int gimmick_id)
    {
        if (_dictionary.ContainsKey(gimmick_id))
            return _dictionary[gimmick_id];
        else
            return null;
    }
}
