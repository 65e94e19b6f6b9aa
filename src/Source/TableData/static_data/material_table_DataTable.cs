/*
 * Indexes material rows by materials_id. Initialize rebuilds the lookup from the serialized List,
 * SaveData appends one row to both, and GetData returns null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class material_table_DataTable : BaseDataTable
{
    public List<static_materials_item> List = new List<static_materials_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_materials_item> _dictionary = new Dictionary<int, static_materials_item>();


    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.materials_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_materials_item item = obj as static_materials_item;
        List.Add(item);
        // Add throws on a repeated materials_id.
        _dictionary.Add(item.materials_id, item);
    }

    /// <summary>
    /// The victim_id argument is matched against the materials_id keys.
    /// </summary>
    public static_materials_item GetData(int victim_id)
    {
        if (_dictionary.ContainsKey(victim_id))
            return _dictionary[victim_id];
        else
            return null;
    }
}
