/*
 * Indexes WaveStruntureData entries from List by WaveId when Init is called. GetData looks only at
 * that index and returns null for any id it lacks. On a repeated WaveId the error is logged and
 * the first entry is kept. Clear empties both List and the index.
 */
using System.Collections.Generic;

public class WaveStructureDatas
{
    public List<WaveStruntureData> List = new List<WaveStruntureData>();
    
    private Dictionary<int, WaveStruntureData> _dictionary = new Dictionary<int, WaveStruntureData>();

    public WaveStructureDatas() { }

    public void Init()
    {
        _dictionary.Clear();

        foreach (WaveStruntureData element in List)
        {
            if (_dictionary.ContainsKey(element.WaveId))
            {
                UnityEngine.Debug.LogError("Same Stage ID : " + element.WaveId);
                continue;
            }

            _dictionary.Add(element.WaveId, element);
        }
    }

    public WaveStruntureData GetData(int waveId)
    {
        return _dictionary.ContainsKey(waveId) ? _dictionary[waveId] : null;
    }

    public void Clear()
    {
        List.Clear();
        _dictionary.Clear();
    }
}
