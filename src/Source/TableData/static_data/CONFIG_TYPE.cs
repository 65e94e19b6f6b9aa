// static_tbl_game_config rows, by cost_type (game_config_DataTable.GetData)
public enum CONFIG_TYPE
{
    CONFIG_BALL = 1,
    CONFIG_EQUIP = 2,
    CONFIG_INGAME = 3,
    CONFIG_ITEM = 4,
    CONFIG_PRESENT = 5,
    CONFIG_STAMIA = 6,
}
