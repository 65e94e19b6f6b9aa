using System;

[System.Serializable]
public class static_gimmick_item
{
    public int gimmick_id;                              //기믹 코드
    public int use_stemina;                             //기믹 소멸시 사용되는 스태미나
    public float bounce;                                //기믹 반발력
    public string prefab_name;                          //기믹 프리팹 이름
    public int type;                                    //기믹 종류
    public int type_value;                              //기믹 종류에 따른 수치
    public int get_skill_orb;                           //기믹 보상-스킬 오브
    public int get_field_level;                         //기믹 보상-필드레벨
}
