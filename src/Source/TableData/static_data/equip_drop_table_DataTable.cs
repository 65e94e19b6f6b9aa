/*
 * Declares the equip drop row (id, drop_tag, prob) and a table that indexes those rows by
 * equip_drop_ID. Initialize rebuilds the lookup from the serialized List, and GetData returns null
 * for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class equip_drop_table_Item
{
    public int equip_drop_ID;
    public int drop_tag;
    public int prob;
}

[Serializable]
public class equip_drop_table_DataTable : BaseDataTable
{
    public List<equip_drop_table_Item> List = new List<equip_drop_table_Item>();

    [NonSerialized]
    private readonly Dictionary<int, equip_drop_table_Item> _dictionary = new Dictionary<int, equip_drop_table_Item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            // Add throws if two rows share an equip_drop_ID.
            _dictionary.Add(item.equip_drop_ID, item);
        }
    }
    public override void SaveData(object obj)
    {
    }

    public equip_drop_table_Item GetData(int equip_drop_ID)
    {
        if (_dictionary.ContainsKey(equip_drop_ID))
            return _dictionary[equip_drop_ID];
        else
            return null;
    }

}
