/*
 * Holds upgrade rows keyed by upgrade_id; each row names a rarity, a ball id string and a coin
 * price. Rows come only from the serialized List through Initialize, because SaveData ignores what
 * it is given.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class upgrade_table_Item
{
    public int upgrade_id;
    public int rarity_id;
    public string victim_ball_id;
    public int coin_price;
}

[Serializable]
public class upgrade_table_DataTable : BaseDataTable
{
    public List<upgrade_table_Item> List = new List<upgrade_table_Item>();

    [NonSerialized] 
    private readonly Dictionary<int, upgrade_table_Item> _dictionary = new Dictionary<int, upgrade_table_Item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // A repeated upgrade_id throws ArgumentException and stops the rebuild.
            _dictionary.Add(item.upgrade_id, item);
        }
    }

    public override void SaveData(object obj)
    {

    }

    public upgrade_table_Item GetData(int upgrade_id)
    {
        // An unknown id gives null rather than an exception, so callers must check the result.
        if (_dictionary.ContainsKey(upgrade_id))
            return _dictionary[upgrade_id];
        return null;
    }
}
