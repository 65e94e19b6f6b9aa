/*
 * Serializable adventure row; Get_Level_ID treats level as a direct index into default_id.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_adventure_item
{
    public int adventure_id;
    public List<int> default_id;
    public List<int> event_id;
    public List<int> default_chance;
    public List<int> event_chance;
    public string adventure_thumbnail;
    public int boss_id_list;
    
    // --------------------------------------------
    public int Get_Level_ID(int level)
    {
        // level must lie in 0 to default_id.Count - 1, or the list indexer throws.
        return default_id[level];
    }
}
