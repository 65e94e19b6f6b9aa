/*
 * Stores one structure row per wave_id. Initialize rebuilds the index from the serialized List,
 * and SaveData appends an incoming row to both List and the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class wave_structure_table_DataTable : BaseDataTable
{
    public List<static_wave_structure_datas_item> List = new List<static_wave_structure_datas_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_wave_structure_datas_item> _dictionary = new Dictionary<int, static_wave_structure_datas_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // A second row for the same wave_id throws ArgumentException, so each wave may appear
            // only once.
            _dictionary.Add(item.wave_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        var item = obj as static_wave_structure_datas_item;
        List.Add(item);
        _dictionary.Add(item.wave_id, item);
    }

    public static_wave_structure_datas_item GetData(int wave_id)
    {
        // A wave with no row gives null instead of throwing.
        if (_dictionary.ContainsKey(wave_id) == true)
            return _dictionary[wave_id];
        return null;
    }
}
