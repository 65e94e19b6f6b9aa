/*
 * Serializable gacha definition with rarity-named integer fields from common through legend, a gid
 * field for each rarity, pricing and count fields, an event start and end window, and thumbnail
 * and banner names.
 */
using System;

[System.Serializable]
public class static_gacha_item
{
    public int get_id;
    public int event_type;
    public int cost_type;
    public int get_count;
    public int gacha_type;
    public int price_type;
    public int buy_price;
    public int common;
    public int uncommon;
    public int rare;
    public int ultimate_legend;
    public int common_gid;
    public int uncommon_gid;
    public int rare_gid;
    public int legend_gid;
    public int ultimate_gid;
    public int legend;
    public DateTime event_start_time;
    public DateTime event_end_time;
    public string thumbnail_name;
    public string banner_name;
}
