/*
 * Indexes gacha group rows by id. Initialize rebuilds the lookup from List, SaveData appends one
 * row to both, and the two GetData overloads return either the whole List or one row (null if
 * unknown).
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class get_gacha_group_DataTable : BaseDataTable
{
    public List<static_gacha_group_item> List = new List<static_gacha_group_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_gacha_group_item> _dictionary = new Dictionary<int, static_gacha_group_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_gacha_group_item item = obj as static_gacha_group_item;
        List.Add(item);
        _dictionary.Add(item.id, item);
    }

    /// <summary>
    /// Returns the table's own List, not a copy, so caller edits change the stored rows.
    /// </summary>
    public List<static_gacha_group_item> GetData()
    {
        return List;
    }
    public static_gacha_group_item GetData(int gacha_id)
    {
        if (_dictionary.ContainsKey(gacha_id))
            return _dictionary[gacha_id];
        else
            return null;
    }
}
