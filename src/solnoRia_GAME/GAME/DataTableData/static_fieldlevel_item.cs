using System;

[System.Serializable]
public class static_fieldlevel_item
{
	public int fieldlevel_id;           //필드 레벨 코드
	public int fieldlevel_type;           //필드 레벨 타입
	public int fieldlevel;                  //필드 레벨
	public int probability_list;           //획득 확률
	public int cost_type;                   //필드레벨에 따른 재료타입
	public int cost_id;                     //필드레벨에 따른 재료번호
	public int cost_amount;               //필드레벨에 따른 재료갯수
	public int skill_id;                   //효과 스킬ID
}
