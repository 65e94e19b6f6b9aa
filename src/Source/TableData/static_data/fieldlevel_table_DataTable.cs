/*
 * Stores field level rows in List, in a lookup by fieldlevel_id and in groups by fieldlevel.
 * SaveData fills all three. Initialize rebuilds only the id lookup from List, so the groups read
 * by GetLevelList hold only rows passed to SaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class fieldlevel_table_DataTable : BaseDataTable
{
    public List<static_fieldlevel_item> List = new List<static_fieldlevel_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_fieldlevel_item> _dictionary = new Dictionary<int, static_fieldlevel_item>();
    /// <summary>
    /// fieldlevel → every row with that level, in the order the rows were saved.
    /// </summary>
    private readonly Dictionary<int, List<static_fieldlevel_item>> mDictionary = new Dictionary<int, List<static_fieldlevel_item>>();
    
    public override void Initialize()
    {
        _dictionary.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.fieldlevel_id, item);
        }
    }

    public override void SaveData(object obj)
    {
        static_fieldlevel_item item = obj as static_fieldlevel_item;
        if (!mDictionary.ContainsKey(item.fieldlevel) )
        {
            List<static_fieldlevel_item> aList = new List<static_fieldlevel_item>();
            mDictionary.Add(item.fieldlevel, aList);
        }
        mDictionary[item.fieldlevel].Add(item);

        List.Add(item);
        _dictionary.Add(item.fieldlevel_id, item);
    }

    public static_fieldlevel_item GetData(int fieldlevel_id)
    {
        if (_dictionary.ContainsKey(fieldlevel_id))
            return _dictionary[fieldlevel_id];
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the live group list, so edits by the caller change the table; returns null when no
    /// saved row has that level.
    /// </summary>
    public List<static_fieldlevel_item> GetLevelList(int aLevel)
    {
        if (mDictionary.ContainsKey(aLevel))
            return mDictionary[aLevel];
        else
            return null;
    }

}
