using System;
using System.Collections.Generic;

[System.Serializable]
public class static_item_item
{
    public int useitem_id; //유져가 사용하는 아이템코드
    public int status_type; //사용효과 종류 <0:HP, 1:ATK, 2:SP, 3:LUCK, 4:SPEED, 5:DEF>
    public int continue_time; // 사용 효과 지속 시간<초>
    public int value; //증가치
    public List<int> cost_type_list; //아이템 제작( 구매 ) 시 필요 재료
    public List<int> cost_id_list; //아이템 제작( 구매 ) 시 필요 제료 번호
    public List<int> cost_amount_list; //아이템 제작시 필요 재료 갯수
    public string thumbnail_name; //아이콘 이미지

}
