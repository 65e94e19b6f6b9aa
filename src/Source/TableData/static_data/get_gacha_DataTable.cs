/*
 * Keeps gacha rows by get_id, plus a separate map of rows whose event_type is not 0, used to test
 * event time windows. SaveData fills both and skips an id already present. Initialize rebuilds
 * only the main lookup from List, and Clear_Data empties only the event map. GetDatas filters List
 * by gacha_type, and Check_EventGacha asks TimeManager whether an event gacha is within its start
 * and end times.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class get_gacha_DataTable : BaseDataTable
{
    public List<static_gacha_item> List = new List<static_gacha_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_gacha_item> _dictionary = new Dictionary<int, static_gacha_item>();

    private readonly Dictionary<int, static_gacha_item> _eventGachaList = new Dictionary<int, static_gacha_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.get_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_gacha_item item = obj as static_gacha_item;
        if (!_dictionary.ContainsKey(item.get_id))
        {
            List.Add(item);
            _dictionary.Add(item.get_id, item);
        }
        if (item.event_type != 0)
        {
            if (!_eventGachaList.ContainsKey(item.get_id))
                _eventGachaList.Add(item.get_id, item);
        }
    }

    public static_gacha_item GetData(int get_id)
    {
        if (_dictionary.ContainsKey(get_id))
            return _dictionary[get_id];
        else
            return null;
    }

    public override void Clear_Data()
    {
        _eventGachaList.Clear();
    }

    /// <summary>
    /// Builds a new list on each call with a linear scan in List order; the result is empty when
    /// nothing matches.
    /// </summary>
    public List< static_gacha_item > GetDatas(int type)
    {
        List<static_gacha_item> temp_List = new List<static_gacha_item>();
        for (int i = 0; i < List.Count; ++i)
        {
            if (List[i].gacha_type == type)
                temp_List.Add(List[i]);
        }
        return temp_List;
    }
    
    /// <summary>
    /// Ids not in the event map count as always available and return true.
    /// </summary>
    public bool Check_EventGacha(int gachaid)
    {
        if (!_eventGachaList.ContainsKey(gachaid))
            return true;

        return TimeManager.Instance.Check_In_Datetime(_eventGachaList[gachaid].event_start_time, _eventGachaList[gachaid].event_end_time);
    }
}
