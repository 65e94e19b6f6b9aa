using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_wave_structure_datas_item
{
    /// <summary>
    /// Id lists and position lists pair by index: monster_pos_list[i] places monster_id_list[i],
    /// and the gimmick lists likewise.
    /// </summary>
    public int wave_id; //Wave ID 구조
    public List<int> monster_id_list; //몬스터 ID
    public List<Vector3> monster_pos_list; //몬스터 좌표
    public List<int> gimmick_id_list; //기믹 ID
    public List<Vector3> gimmick_pos_list; //기믹 좌표
    public List<Vector3> gimmick_rot_list; //기믹 회전
    public List<int> gimmick_link_index_list; //연결된 기믹 ID 좌표
}
