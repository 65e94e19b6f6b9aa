/*
 * Serializable table row whose GetReward zips three parallel cost lists into TypeIdCount entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_adventure_info_item
{
    public int adventure_info_id;
    public int coin;
    public int time;
    public List<int> cost_type_list;
    public List<int> cost_id_list;
    public List<int> cost_amount_list;
    public int boss_prob;	
    public int adventure_boss_id;

    public List<TypeIdCount> GetReward()
    {
        List<TypeIdCount> list = new List<TypeIdCount>();
        // The loop length comes from cost_type_list alone, so the id and amount lists must hold at
        // least as many entries.
        for (int i = 0; i < cost_type_list.Count; i++)
        {
            list.Add(new TypeIdCount(cost_type_list[i], cost_id_list[i], cost_amount_list[i]));
        }
        return list;
    }
}
