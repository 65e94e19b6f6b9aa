/*
 * Wraps one static_stage_structure_datas_item record and exposes its stage id, boss id lists,
 * background id and wave list as properties that read and write straight through to that record.
 * The private constructor gives every list field an empty List<int>, so a fresh instance hands out
 * empty lists rather than null. The public constructor chains to it and then sets the stage id.
 * Get returns that same record object, so changes made through it and through the properties are
 * visible to both.
 */
using System.Collections.Generic;
public class StageStructureData
{
    public StageStructureData(int stageId)
        :this()
    {
        StageId = stageId;
    }
    private StageStructureData()
    {
        mData = new static_stage_structure_datas_item();
        mData.stage_boss_id_list = new List<int>();
        mData.zone_boss_id_list = new List<int>();
        mData.multi_boss_id_list = new List<int>();
        mData.wave_list = new List<int>();
    }

    public int StageId
    {
        get
        {
            return mData.stage_id;
        }
        set
        {
            mData.stage_id = value;
        }
    }

    public List<int> StageBossIds
    {
        get
        {
            return mData.stage_boss_id_list;
        }
        // Setters replace the list reference held by the record, so a null assigned here is stored
        // and later returned as is.
        set
        {
            mData.stage_boss_id_list = value;
        }
    }

    public List<int> ZoneBossIds
    {
        get
        {
            return mData.zone_boss_id_list;
        }
        set
        {
            mData.zone_boss_id_list = value;
        }
    }

    public List<int> MultiBossIds
    {
        get
        {
            return mData.multi_boss_id_list;
        }
        set
        {
            mData.multi_boss_id_list = value;
        }
    }

    public int BackGroundId
    {
        get
        {
            return mData.background_id; 
        }
        set
        {
            mData.background_id = value;
        }
    }

    public List<int> Waves
    {
        get
        {
            return mData.wave_list;
        }
        set
        {
            mData.wave_list = value;
        }
    }

    public static_stage_structure_datas_item Get() {
        return mData;  
    }

    private static_stage_structure_datas_item mData;
}
