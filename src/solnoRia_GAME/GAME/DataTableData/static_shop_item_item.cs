using System;
using System.Collections.Generic;

[System.Serializable]
public class static_shop_item_item
{
    //상점 아이템 입니다.
    
    public int item_id; // 반드시 유일해야 합니다. ( 진화 아이템 중 진화 코드와 동일시함 )
    
    public int item_shop_type;// 1:조각상점, 2:진화재료상점, 3:아이템상점, 4 : 기타상점
    public int item_sell; //구매 여부 < 0:구매불가, 1:1회 한정, 2: 1일1회 한정 >
    public int item_sort;// 노출 우선순위
    
    public List<int> buy_type; // 구매시 받는 재료 종류
    public List<int> buy_id; // 구매시 받는 제료 번호
    public List<int> buy_count; // 구매시 받는 재료 갯수
    
    public List<int> cost_type_list; //구매시 필요 재료 종류
    public List<int> cost_id_list; //구매시 필요 제료 번호
    public List<int> cost_amount_list; //구매시 필요 재료 갯수

    /// <summary>
    /// index must be valid for buy_type, buy_id and buy_count together.
    /// </summary>
    public TypeIdCount Get_Buy(int index)
    {
        return new TypeIdCount(buy_type[index], buy_id[index], buy_count[index]);
    }

    /// <summary>
    /// index must be valid for all three cost lists together.
    /// </summary>
    public TypeIdCount Get_Cost(int index)
    {
        return new TypeIdCount(cost_type_list[index], cost_id_list[index], cost_amount_list[index]);
    }

}
