/*
 * Serializable stage definition row with zone, difficulty, wave settings, stamina cost, drop and
 * reward id lists, following stage ids, and fields for score targets and bonuses.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_stage_item
{
    public int stage_id;
    public int stage_type;
    public int difficulty_id;
    public int zone_id;
    public int wave_type;
    public int wave_value;
    public int use_stamina;
    public int max_drop;
    public List<int> drop_id_list;
    public List<int> reward_id_list;
    public int daily_type;
    public DateTime event_start_time;
    public DateTime event_end_time;
    public List<int> sound_prefab;
    public List<int> next_stage_id;
    public List<int> stage_mission;
    public float bonus_coin_volume;
    public float bonus_exp_volume;

    /// <summary>
    /// Clear-time and score-tier fields are plain data; nothing in this class computes a score from
    /// them.
    /// </summary>
    public int clear_time_score_bonus;
    public int clear_target_time;
    public int score_target_low;
    public int score_target_mid;
    public int score_target_high;
    public int score_bonus_low;
    public int score_bonus_mid;
    public int score_bonus_high;
    public float score_combo_bonus;
    public float score_combo_bonus_max;
    public float score_ball_level_bonus;
}
