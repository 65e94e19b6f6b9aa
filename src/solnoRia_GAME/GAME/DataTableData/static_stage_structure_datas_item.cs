/*
 * Serializable layout row for a stage, holding three boss id lists, a background id and a wave
 * list.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_stage_structure_datas_item
{
    public int stage_id;                                                            // 스테이지 ID
    public List<int> stage_boss_id_list;
    public List<int> zone_boss_id_list;
    public List<int> multi_boss_id_list;
    public int background_id;
    public List<int> wave_list;
}
