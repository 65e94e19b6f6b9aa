/*
 * Keeps stage reward rows by reward_id. When several rows share an id, all of them stay in List
 * but only the first is reachable through GetData. Initialize rebuilds the lookup from List,
 * SaveData appends, and GetData returns null for unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class static_stage_reward : BaseDataTable
{
    public List<static_stage_reward_item> List = new List<static_stage_reward_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_stage_reward_item> _dictionary = new Dictionary<int, static_stage_reward_item>();

    public override void Initialize()
    {
        this._dictionary.Clear();
        foreach (var item in List)
        {
            // Skipping instead of calling Add keeps a repeated reward_id from throwing; the
            // earliest row wins.
            if (_dictionary.ContainsKey(item.reward_id))
            {
                continue;
            }

            this._dictionary.Add(item.reward_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_stage_reward_item item = obj as static_stage_reward_item;
        List.Add(item);
        if (!this._dictionary.ContainsKey(item.reward_id))
            this._dictionary.Add(item.reward_id, item);
    }

    public static_stage_reward_item GetData(int reward_id)
    {
        if (this._dictionary.ContainsKey(reward_id))
            return this._dictionary[reward_id];
        else
            return null;
    }
}
