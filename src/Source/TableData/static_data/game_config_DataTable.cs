/*
 * Holds game config rows keyed by their cost_type and hands out each row's JSON payload.
 * Initialize rebuilds the lookup from List and SaveData appends one row; GetData looks up a
 * CONFIG_TYPE by its int value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class game_config_DataTable : BaseDataTable
{
    public List<static_tbl_game_config_item> List = new List<static_tbl_game_config_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_tbl_game_config_item> _dictionary = new Dictionary< int, static_tbl_game_config_item >();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.cost_type, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_tbl_game_config_item item = obj as static_tbl_game_config_item;
        List.Add(item);
        _dictionary.Add(item.cost_type, item);
    }

    /// <summary>
    /// Returns the stored json_data node of the row whose cost_type equals (int)level, or null if
    /// there is none.
    /// </summary>
    public JSONNode GetData(CONFIG_TYPE level)
    {
        if (_dictionary.ContainsKey((int)level))
            return _dictionary[(int)level].json_data;
        else
        {
            return null;
        }
    }
}
