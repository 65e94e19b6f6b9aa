/*
 * Holds sound rows in a serialized List plus a lookup keyed by sound_id. Initialize rebuilds the
 * lookup from List, SaveData appends one row to both, and GetData reads the lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class sound_table_DataTable : BaseDataTable
{
    public List<static_sound_item> List = new List<static_sound_item>();

    /// <summary>
    /// Not serialized, so it stays empty after loading until Initialize fills it from List.
    /// </summary>
    [NonSerialized]
    private readonly Dictionary<int, static_sound_item> _dictionary = new Dictionary<int, static_sound_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // Add throws ArgumentException if two rows share a sound_id.
            _dictionary.Add(item.sound_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_sound_item item = obj as static_sound_item;

        List.Add(item);
        _dictionary.Add(item.sound_id, item);
    }

    /// <summary>
    /// Returns null instead of throwing when sound_id is absent.
    /// </summary>
    public static_sound_item GetData(int sound_id)
    {
        if (_dictionary.ContainsKey(sound_id))
            return _dictionary[sound_id];
        else
            return null;
    }
}
