using System;

[System.Serializable]
public class static_materials_item
{
    public int materials_id; //파밍재료 코드
    public int elemental_id; //파밍재료 속성번호
    public int rarity; //재료 레어도
    public int materials_type; //파밍 재료 타풍 <5:카드, 6:코인>
    public string thumbnail_name; //제료 아이콘
}
