/*
 * Wraps one static_wave_structure_datas_item record and pairs it with editable Monsters and
 * Gimmicks lists and their scene root transforms. Edits go to those object lists. Update copies
 * them into the record's parallel id, position, rotation and link-index lists, so the record
 * matches the lists only after Update is called. StageGimmickData and StageMonsterData are plain
 * per-object holders for an id, a position, scores and the scene object.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class WaveStruntureData
{
    public WaveStruntureData(int waveId)
        : this()
    {
        WaveId = waveId;
    }
    /// <summary>
    /// Every list field gets an empty list here; without this, Update's Clear calls would throw on
    /// a new instance.
    /// </summary>
    private WaveStruntureData()
    {
        mData = new static_wave_structure_datas_item();
        mData.monster_id_list = new List<int>();
        mData.monster_pos_list = new List<Vector3>();
        mData.gimmick_id_list = new List<int>();
        mData.gimmick_pos_list = new List<Vector3>();
        mData.gimmick_rot_list = new List<Vector3>();
        mData.gimmick_link_index_list = new List<int>();
    }

    public int WaveId
    {
        get
        {
            return mData.wave_id;
        }
        set
        {
            mData.wave_id = value;
        }
    }
    public static_wave_structure_datas_item Get()
    {
        return mData;
    }

    public bool IsToggle = false; 
    public UnityEngine.Transform GimmicksRoot;
    public UnityEngine.Transform MonstersRoot;
    public List<StageGimmickData> Gimmicks = new List<StageGimmickData>();
    public List<StageMonsterData> Monsters = new List<StageMonsterData>();
    
    private static_wave_structure_datas_item mData;

    /// <summary>
    /// Clears all six lists before rebuilding them, so index i in the monster lists and index i in
    /// the four gimmick lists always describe the same object. For example, three monsters and two
    /// gimmicks give two monster lists of length 3 and four gimmick lists of length 2. Calling
    /// Update twice in a row produces the same result rather than duplicate entries.
    /// </summary>
    public void Update()
    {
        mData.monster_id_list.Clear();
        mData.monster_pos_list.Clear();
        mData.gimmick_id_list.Clear();
        mData.gimmick_pos_list.Clear();
        mData.gimmick_rot_list.Clear();
        mData.gimmick_link_index_list.Clear();


        foreach (StageMonsterData element in Monsters)
        {
            mData.monster_id_list.Add(element.MonsterId);
            mData.monster_pos_list.Add(element.Pos);
        }

        foreach (StageGimmickData element in this.Gimmicks)
        {
            mData.gimmick_id_list.Add(element.GimmickId);
            mData.gimmick_pos_list.Add(element.Pos);
            mData.gimmick_rot_list.Add(element.Rot);
            mData.gimmick_link_index_list.Add(element.LinkIndex);
        }
    }
}

public class StageGimmickData
{
    public int      GimmickId;
    public Vector3  Pos;
    public Vector3  Rot;
    public GameObject GimmickObj;
    public int      HitScore;
    public int      BreakScore;
    public int      LinkIndex = -1;
    public float    Scale = 1f;
}

public class StageMonsterData
{
    public int      MonsterId;
    public Vector3  Pos;
    public int      HitScore;
    public int      KillScore;
    public GameObject MonsterObj;
    public bool IsSelected;
}
