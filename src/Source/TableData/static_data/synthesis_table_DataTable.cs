/*
 * Indexes synthesis rows by synthesis_id and can also find a row by type, rarity and elemental.
 * Initialize rebuilds the lookup from List and SaveData appends one row to both.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class synthesis_table_DataTable : BaseDataTable
{
    public List<static_synthesis_item> List = new List<static_synthesis_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_synthesis_item> _dictionary = new Dictionary<int, static_synthesis_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.synthesis_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_synthesis_item item = obj as static_synthesis_item;
        List.Add(item);
        _dictionary.Add(item.synthesis_id, item);
    }

    public static_synthesis_item GetData(int synthesis_id)
    {
        // Unlike the overload below, a missing id throws KeyNotFoundException instead of returning
        // null.
        return _dictionary[synthesis_id];
    }

    /// <summary>
    /// Type 1 must also match elemental, while other types ignore it. For example, (2, 5, 3)
    /// returns the first row with synthesis_type 2 and rarity 5 whatever its elemental, and null
    /// when nothing matches.
    /// </summary>
    public static_synthesis_item GetData(int type, int rarity, int elemental)
    {

        foreach (var item in _dictionary.Values)
        {
            if (type == 1)
            {
                if (item.synthesis_type == type && item.rarity == rarity && item.elemental == elemental)
                    return item;
            }
            else
            {
                if (item.synthesis_type == type && item.rarity == rarity)
                    return item;
            }
        }

        return null;
    }
}
