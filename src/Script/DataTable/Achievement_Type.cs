// Achivement_Main names it ST.Achievement_Type, achivement_master_DataTable (no using ST) Achievement_Type
global using Achievement_Type = ST.Achievement_Type;

namespace ST
{
    // static_achievement_master achievement_type (3 is the weekly one, _Item_Achivement)
    public enum Achievement_Type
    {
        BASE = 1,
    }
}
