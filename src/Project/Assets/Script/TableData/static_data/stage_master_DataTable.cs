/*
 * Indexes stage rows by stage_id, by zone → difficulty → stage_id, and by stage_type (1 for the
 * multi id list, 2 for the event map). Initialize rebuilds the first three from List and throws on
 * a repeated stage_id, while SaveData adds one row and skips keys already present.
 * GetNextStageData chains GetData and GetStage to find stage_id + 1 in the same zone and
 * difficulty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class stage_master_DataTable : BaseDataTable
{
    public List<static_stage_item> List = new List<static_stage_item>();

    [NonSerialized]
    private readonly Dictionary<int, static_stage_item> _dictionary = new Dictionary<int, static_stage_item>();
    [NonSerialized]
    private readonly Dictionary<int, Dictionary<int, Dictionary<int, static_stage_item>>> _zoneTypes = new Dictionary<int, Dictionary<int, Dictionary<int, static_stage_item>>>();
    [NonSerialized]
    private readonly List<int> _multiStageIds = new List<int>();
    [NonSerialized]
    private readonly Dictionary<int, static_stage_item> _eventStageList = new Dictionary<int, static_stage_item>();

    public override void Initialize()
    {
        _dictionary.Clear();
        _zoneTypes.Clear();
        _multiStageIds.Clear();
        foreach (var item in List)
        {
            _dictionary.Add(item.stage_id, item);

            if (!_zoneTypes.ContainsKey(item.zone_id))
                _zoneTypes.Add(item.zone_id, new Dictionary<int, Dictionary<int, static_stage_item>>());

            if (!_zoneTypes[item.zone_id].ContainsKey(item.difficulty_id))
                _zoneTypes[item.zone_id].Add(item.difficulty_id, new Dictionary<int, static_stage_item>());

            _zoneTypes[item.zone_id][item.difficulty_id].Add(item.stage_id, item);

            if (item.stage_type == 1)
                _multiStageIds.Add(item.stage_id);
        }
    }

    public override void SaveData(object obj)
    {
        static_stage_item item = obj as static_stage_item;

        // The row joins List only when its stage_id is new, so repeated saves keep the first row
        // in List and _dictionary.
        if (!_dictionary.ContainsKey(item.stage_id))
        {
            _dictionary.Add(item.stage_id, item);
            List.Add(item);
        }

        if (!_zoneTypes.ContainsKey(item.zone_id))
            _zoneTypes.Add(item.zone_id, new Dictionary<int, Dictionary<int, static_stage_item>>());

        if (!_zoneTypes[item.zone_id].ContainsKey(item.difficulty_id))
            _zoneTypes[item.zone_id].Add(item.difficulty_id, new Dictionary<int, static_stage_item>());

        if (!_zoneTypes[item.zone_id][item.difficulty_id].ContainsKey(item.stage_id))
            _zoneTypes[item.zone_id][item.difficulty_id].Add(item.stage_id, item);

        if (item.stage_type == 1 && !_multiStageIds.Contains(item.stage_id))
            _multiStageIds.Add(item.stage_id);

        // Uses the indexer, so a repeated stage_id replaces the earlier event row instead of
        // throwing.
        if (item.stage_type == 2)
            _eventStageList[item.stage_id] = item;
    }

    /// <summary>
    /// Empties only the event stage map; List, _dictionary, _zoneTypes and _multiStageIds keep
    /// their rows.
    /// </summary>
    public override void Clear_Data()
    {
        _eventStageList.Clear();
    }

    /// <summary>
    /// Returns the live difficulty map for the zone, so edits by the caller change the table.
    /// </summary>
    public Dictionary<int, Dictionary<int, static_stage_item>> GetStages(int zoneId)
    {
        if (_zoneTypes.ContainsKey(zoneId))
            return _zoneTypes[zoneId];
        else
            return null;
    }

    public Dictionary<int, static_stage_item> GetStages(int zoneId, int difficultyId)
    {
        if (_zoneTypes.ContainsKey(zoneId) && _zoneTypes[zoneId].ContainsKey(difficultyId))
            return _zoneTypes[zoneId][difficultyId];
        else
            return null;
    }

    /// <summary>
    /// stageNumber is matched against the stage_id keys of the innermost map.
    /// </summary>
    public static_stage_item GetStage(int zoneId, int difficultyId, int stageNumber)
    {
        if (_zoneTypes.ContainsKey(zoneId) && _zoneTypes[zoneId].ContainsKey(difficultyId) && _zoneTypes[zoneId][difficultyId].ContainsKey(stageNumber))
            return _zoneTypes[zoneId][difficultyId][stageNumber];
        else
            return null;
    }

    /// <summary>
    /// Example: stage_id 1005 in zone 2, difficulty 1 leads to GetStage(2, 1, 1006); the result is
    /// null if 1006 is missing or lies in another zone or difficulty, and also when 1005 itself is
    /// unknown.
    /// </summary>
    public static_stage_item GetNextStageData(int stage_id)
    {
        static_stage_item currentData = this.GetData(stage_id);
        if (currentData == null)
            return null;
        return this.GetStage(currentData.zone_id, currentData.difficulty_id, currentData.stage_id + 1);
    }

    public static_stage_item GetData(int stage_id)
    {
        if (this._dictionary.ContainsKey(stage_id))
            return this._dictionary[stage_id];
        else
            return null;
    }

    /// <summary>
    /// Read-only wrapper over the live list, not a copy, so it reflects later SaveData or
    /// Initialize calls.
    /// </summary>
    public System.Collections.ObjectModel.ReadOnlyCollection<int> MultiStageIds
    {
        get
        {
            return _multiStageIds.AsReadOnly();
        }
    }
}
