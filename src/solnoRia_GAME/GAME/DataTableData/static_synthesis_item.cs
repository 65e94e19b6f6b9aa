using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_synthesis_item
{
    public int synthesis_id; // 합성 제료 코드
    public int synthesis_type; // 합성 종류  < 1:속재 합성   2:진화 재료 >
    public int rarity; // 합성 재료 레어도
    public int elemental; // 합성 재료 속성
    public List<int> cost_type_list; //합성시 필요재료종류
    public List<int> cost_id_list; //합성시 필요재료 번호
    public List<int> cost_amount_list; //합성시 필요재료 갯수
    /// <summary>
    /// Coin cost is kept separate from the material lists.
    /// </summary>
    public int coin_price; // 합성시 필요 코인

    /// <summary>
    /// Zips the three cost lists by index. id and amount lists must be at least as long as
    /// cost_type_list. Empty input gives an empty list.
    /// </summary>
    public List<TypeIdCount> Get_Synthesis_List()
    {
        List<TypeIdCount> pair = new List<TypeIdCount>();
        for (int i = 0; i < cost_type_list.Count; i++)
        {
            pair.Add(new TypeIdCount(cost_type_list[i], cost_id_list[i], cost_amount_list[i]));
        }
        return pair;
    }
}
