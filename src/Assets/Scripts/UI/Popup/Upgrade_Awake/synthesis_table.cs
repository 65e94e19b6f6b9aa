// Upgrade_Awake names the static_synthesis row (what synthesis_table_DataTable.GetData returns) synthesis_table
global using synthesis_table = static_synthesis_item;
