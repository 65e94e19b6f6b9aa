/*
 * Indexes skill element rows by skill_idx and keeps only the first row for each id in the lookup.
 * SaveData appends every row to List, but calls initialize() and indexes the row only when its id
 * is new. Initialize rebuilds the lookup from List the same way but does not call initialize().
 * getData logs a warning and returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class skill_element_DataTable : BaseDataTable
{
    public List<static_skill_element_item> List = new List<static_skill_element_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_skill_element_item> _dictionary = new Dictionary<int, static_skill_element_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            if (!_dictionary.ContainsKey(item.skill_idx))
                _dictionary.Add(item.skill_idx, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_skill_element_item item = obj as static_skill_element_item;

        List.Add(item);

        if (_dictionary.ContainsKey(item.skill_idx))
            return;

        item.initialize();
        _dictionary.Add(item.skill_idx, item);
    }

    public static_skill_element_item getData(int skillIdx)
    {
        static_skill_element_item returnObject = null;
        if (!_dictionary.ContainsKey(skillIdx))
        {
            JJDebug.LogWarning("Invalid Skill Id : " + skillIdx);
        }
        else
        {
            returnObject = _dictionary[skillIdx];
        }
        return returnObject;
    }
}
