/*
 * Config row whose payload is kept as a SimpleJSON node.
 */
using SimpleJSON;

[System.Serializable]
public class static_tbl_game_config_item
{
	public int cost_type;
	public string cost_desc;
	public JSONNode json_data;
}
