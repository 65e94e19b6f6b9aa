// Achivement_Main names it ST.Achievement_Play_Type, achivement_master_DataTable (no using ST) Achievement_Play_Type
global using Achievement_Play_Type = ST.Achievement_Play_Type;

namespace ST
{
    // static_achievement_master play_type
    public enum Achievement_Play_Type
    {
        BASE = 1,
    }
}
