/*
 * Keys experience-table rows by level, one row per level. Initialize rebuilds the index from List,
 * and SaveData appends one row to both List and the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class user_exp_table_DataTable : BaseDataTable
{
    public List<static_user_exp_item> List = new List<static_user_exp_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_user_exp_item> _dictionary = new Dictionary<int, static_user_exp_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // Two rows with the same level throw ArgumentException.
            _dictionary.Add(item.level, item);
        }
    }

    public override void SaveData(object obj)
    {
        var item = obj as static_user_exp_item;
        List.Add(item);
        _dictionary.Add(item.level, item);
    }

    public static_user_exp_item GetData(int level)
    {
        // Levels with no row give null, including any level past the last one loaded.
        if (_dictionary.ContainsKey(level) == true)
        { 
            return _dictionary[level];
        }
        return null;
    }
}
