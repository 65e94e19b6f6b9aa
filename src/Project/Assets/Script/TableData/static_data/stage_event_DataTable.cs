/*
 * Stores stage event rows by idx, with List as the kept data and _dictionary as the lookup.
 * Initialize rebuilds the lookup from List, SaveData adds one row to both, Clear_Data empties both
 * so a fresh set can be loaded, and GetData returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class stage_event_DataTable : BaseDataTable
{
    public List<static_stage_event_item> List = new List<static_stage_event_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_stage_event_item> _dictionary = new Dictionary<int, static_stage_event_item>();

    public override void Initialize()
    {
        this._dictionary.Clear();
        foreach (var item in List)
        {
            // Add throws if two rows share the same idx.
            this._dictionary.Add(item.idx, item);
        }
    }

    public override void Clear_Data()
    {
        List.Clear();
        _dictionary.Clear();
    }

    public override void SaveData(object obj)
    {
        static_stage_event_item item = obj as static_stage_event_item;

        List.Add(item);
        this._dictionary.Add(item.idx, item);
    }

    public static_stage_event_item GetData(int id)
    {
        if (this._dictionary.ContainsKey(id))
            return this._dictionary[id];
        else
            return null;
    }
}
