/*
 * Declares skill_condition (an hp rate, a skill id and a cool time) and monster_master_Item, a
 * monster row with stats and a list of such conditions, and then a table of static_monster_item
 * rows keyed by monster_id. The table also keeps a list of multi-boss monster ids. Initialize
 * rebuilds the lookup from List, SaveData adds one row, and GetData returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class skill_condition
{
    public int hp_rate;
    public int skill_id;
    public int cool_time;

    public skill_condition(int hpRate, int skillId, int coolTime)
    {
        hp_rate = hpRate;
        skill_id = skillId;
        cool_time = coolTime;
    }
}

[Serializable]
public class monster_master_Item
{
    public int monster_id;
    public int rarity;
    public int elemental;
    public int tribe_type;
    public int develop_type;
    public int atk;
    public int hp;
    public int def;
    public string resource_name;
    //HP, skill id, cooltime
    public List<skill_condition> skill_conditions = new List<skill_condition>();
}


[Serializable]
public class monster_master_DataTable : BaseDataTable
{
    public List<static_monster_item> List = new List<static_monster_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_monster_item> _dictionary = new Dictionary<int, static_monster_item>();
    [NonSerialized]
    private readonly List<int> _multiBossIds = new List<int>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.monster_id, item);
            // Here an id of 40000 or more counts as a multi boss as well as boss_type 10, while
            // SaveData tests only boss_type 10.
            if (item.monster_id >= 40000 || item.boss_type == 10)
                _multiBossIds.Add(item.monster_id);
        }
    }

    public override void SaveData(object obj)
    {
        static_monster_item item = obj as static_monster_item;
        List.Add(item);
        _dictionary.Add(item.monster_id, item);
        if (item.boss_type == 10)
            _multiBossIds.Add(item.monster_id);
    }

    public static_monster_item GetData(int monster_id)
    {
        if (_dictionary.ContainsKey(monster_id))
            return _dictionary[monster_id];
        else
            return null;
    }

    /// <summary>
    /// Read-only wrapper over the live id list, not a copy.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<int> MultiBossIds
    {
        get
        {
            return _multiBossIds.AsReadOnly();
        }
    }
}
