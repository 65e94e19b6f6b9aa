/*
 * Holds stage entries in the public List and builds an id index from it in Init. GetData reads
 * only that index, so entries added to List after Init stay unfound until Init runs again. On a
 * repeated StageId the error is logged and the first entry is kept.
 */
using System.Collections.Generic;
public class StageStructureDatas
{
    public List<StageStructureData> List = new List<StageStructureData>();

    private Dictionary<int, StageStructureData> _dictionary = new Dictionary<int, StageStructureData>();

    public StageStructureDatas() { }

    public void Init()
    { 
        _dictionary.Clear();
        
        foreach(StageStructureData element in List)
        {
            if (_dictionary.ContainsKey(element.StageId))
            {
                UnityEngine.Debug.LogError("Same Stage ID : " + element.StageId);
                continue;
            }

            _dictionary.Add(element.StageId, element);
        }
    }

    public StageStructureData GetData(int stageId)
    {
        // Returns null for an id that is not indexed instead of throwing.
        return _dictionary.ContainsKey(stageId) ? _dictionary[stageId] : null;
    }

    public void Clear()
    {
        List.Clear();
        _dictionary.Clear();
    }
}
