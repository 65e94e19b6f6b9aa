/*
 * Indexes stage structure rows by stage_id. Initialize rebuilds the lookup from the serialized
 * List, SaveData appends one row to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class stage_structure_table_DataTable : BaseDataTable
{
    public List<static_stage_structure_datas_item> List = new List<static_stage_structure_datas_item>();

    [NonSerialized]
    private readonly Dictionary< int, static_stage_structure_datas_item > _dictionary = new Dictionary< int, static_stage_structure_datas_item >();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // Add throws ArgumentException if two rows share a stage_id.
            _dictionary.Add(item.stage_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_stage_structure_datas_item item = obj as static_stage_structure_datas_item;
        List.Add(item);
        _dictionary.Add(item.stage_id, item);
    }

    public static_stage_structure_datas_item GetData(int stage_id)
    {
        if (_dictionary.ContainsKey(stage_id))
            return _dictionary[stage_id];
        else
            return null;
    }
}
