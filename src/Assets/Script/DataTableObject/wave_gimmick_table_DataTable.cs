/*
 * Groups gimmick rows into one list per wave_id. The rows are filled only through SaveData.
 * Initialize just empties the groups and reads no list, so after it runs every lookup returns null
 * until SaveData is called again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class wave_gimmick_table_DataTable : BaseDataTable
{
    private readonly Dictionary<int, static_wave_gimmick_datas_item> WaveList = new Dictionary<int, static_wave_gimmick_datas_item>();
    
    [NonSerialized]
    private readonly Dictionary<int, List<static_wave_gimmick_datas_item>> _dictionary = new Dictionary<int, List<static_wave_gimmick_datas_item>>();

    public override void Initialize()
    {
        _dictionary.Clear();
        WaveList.Clear();
    }
    
    public override void SaveData(object obj)
    {
        var item = obj as static_wave_gimmick_datas_item;

        // The first row for a wave creates that wave's list. Later rows are appended in the order
        // they arrive.
        if (!_dictionary.ContainsKey(item.wave_id))
            _dictionary.Add(item.wave_id, new List<static_wave_gimmick_datas_item>());

        _dictionary[item.wave_id].Add(item);
    }

    public List<static_wave_gimmick_datas_item> GetData(int iWaveId)
    {
        // Returns the stored list itself, so changes made by a caller show up in later lookups. An
        // unknown wave gives null.
        if (_dictionary.ContainsKey(iWaveId))
            return _dictionary[iWaveId];
 
        return null;
    }
}
