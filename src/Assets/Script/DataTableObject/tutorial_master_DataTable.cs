/*
 * Indexes tutorial rows in two ways: by tuto_id, with one row each, and by step_id, as a list of
 * rows kept in the order they were added. Initialize rebuilds both indexes from the serialized
 * List. SaveData appends one incoming row to List and to both indexes. Every lookup reads only the
 * indexes, so none of them finds anything until Initialize or SaveData has run.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class tutorial_master_DataTable : BaseDataTable
{
    public List<static_tutorial_master_item> List = new List<static_tutorial_master_item>();

    [NonSerialized] 
    private readonly Dictionary<int, static_tutorial_master_item> _dictionary = new Dictionary<int, static_tutorial_master_item>();

    /// <summary>
    /// Groups rows by step_id in the order they were added, so index 0 of each list is the earliest
    /// row for that step.
    /// </summary>
    private Dictionary<int, List<static_tutorial_master_item>> _stepdictionary = new Dictionary<int, List<static_tutorial_master_item>>(); 
    public override void Initialize()
    {
        _dictionary.Clear();
        _stepdictionary.Clear();
        foreach (var item in List)
        {
            // Dictionary.Add throws ArgumentException on a repeated tuto_id, which stops the
            // rebuild partway through the list.
            _dictionary.Add(item.tuto_id, item);
            if(_stepdictionary.ContainsKey(item.step_id) == false)
            {
                _stepdictionary.Add(item.step_id, new List<static_tutorial_master_item>());
            }
            _stepdictionary[item.step_id].Add(item);
        }
    }

    public override void SaveData(object obj)
    {

        // The cast gives null for any other object type, and item.tuto_id below then throws.
        var item = obj as static_tutorial_master_item;
        List.Add(item);
        _dictionary.Add(item.tuto_id, item);
        if(_stepdictionary.ContainsKey(item.step_id) == false)
        {
            _stepdictionary.Add(item.step_id, new List<static_tutorial_master_item>());
        }
        _stepdictionary[item.step_id].Add(item);       
    }
    public List<static_tutorial_master_item> GetStepData(int step_id)
    {
        // Throws KeyNotFoundException for a step with no rows; TryGetListOfStep is the form that
        // does not throw.
        return _stepdictionary[step_id]; 
    }

    public static_tutorial_master_item GetData(int tuto_id)
    {
        return _dictionary[tuto_id];
    }

    public bool TryGetData(int tuto_id,out static_tutorial_master_item ovaElement)
    {
        return _dictionary.TryGetValue(tuto_id, out ovaElement);
    }

    public bool TryGetListOfStep(int step_id,out List<static_tutorial_master_item> ovaList)
    {
        return _stepdictionary.TryGetValue(step_id, out ovaList);
    }
    public int GetFirstTutorialIndexOfStep(int step_id)
    {
        List<static_tutorial_master_item> temp;
        int iResult = -1;
        if (_stepdictionary.TryGetValue(step_id, out temp) == true)
        {
            // Takes the earliest-added row, not the smallest id: rows 5 then 3 saved for step 2
            // give 5. An unknown step gives -1.
            iResult = temp[0].tuto_id;
        }
        return iResult;
    }
}
