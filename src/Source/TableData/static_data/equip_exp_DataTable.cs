/*
 * Maps each rarity to a per-level table of required exp (ball_exp), built from List by Initialize
 * or one row at a time by SaveData. Get_Exp reads one entry, and Get_Level goes the other way,
 * from an exp amount to a level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class equip_exp_DataTable : BaseDataTable
{
    public List<static_equip_exp_item> List = new List<static_equip_exp_item>();

    [NonSerialized]
    private readonly Dictionary<int, Dictionary<int, int>> _dictionary = new Dictionary<int, Dictionary<int, int>>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            if (!_dictionary.ContainsKey(item.rarity))
                _dictionary.Add(item.rarity, new Dictionary<int, int>());
            _dictionary[item.rarity].Add(item.level, item.ball_exp);
        }
    }

    public override void SaveData(object obj)
    {
        static_equip_exp_item item = obj as static_equip_exp_item;

        List.Add(item);

        if (!_dictionary.ContainsKey(item.rarity))
            _dictionary.Add(item.rarity, new Dictionary<int, int>());
        _dictionary[item.rarity].Add(item.level, item.ball_exp);
    }

    public int Get_Exp(int rarity, int level)
    {
        // Throws KeyNotFoundException when the rarity or the level is missing.
        return _dictionary[rarity][level];
    }
    /// <summary>
    /// Returns the first level, in the map's enumeration order, whose exp exceeds exp, or else the
    /// level count. For example, entries 1→100, 2→250, 3→500 give 3 for exp 260 and 3 (the Count)
    /// for exp 600.
    /// </summary>
    public int Get_Level(int rarity, int exp)
    {
        foreach (KeyValuePair<int, int> keyval in _dictionary[rarity])
        {
            if (keyval.Value > exp)
                return keyval.Key;
        }

        return _dictionary[rarity].Count;
    }
}
