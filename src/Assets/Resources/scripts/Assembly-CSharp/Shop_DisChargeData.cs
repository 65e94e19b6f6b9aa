/*
 * Holds a built-in gacha group table made from parallel arrays. Row i takes its gacha id, weight
 * and content id from index i of aGachaIDList, aRateList and aContentIDList. GetGroupData builds
 * the rows on its first call and returns the same list afterwards, and Shop_Discharge_List reads
 * that list to show per-item chances.
 */
using UnityEngine;
using System.Collections.Generic;

static class Shop_DisChargeData
{
    /// <summary>
    /// Null until the first GetGroupData call. After that, every caller gets the same list
    /// instance, so a change made by one caller is seen by all.
    /// </summary>
    public static List<static_gacha_group_item> mGroupDataList=null;
    
    /// <summary>
    /// Gacha group id for each row. Consecutive runs share an id, and Shop_Discharge_List matches
    /// these ids against a gacha's per-tier group ids.
    /// </summary>
    public static int[] aGachaIDList = new int[]{
        1,1,1, 1,1,1, 1,1,1, 1,1,1,
        1,1,1, 1,1,1, 1,1,1, 1,1,1,
        1,1,1, 1,1,1, 1,1,1, 1,1,1,

        2,2,2, 2,2,2, 2,2,2, 2,2,2,
        2,2,2, 2,2,2, 2,2,2, 2,2,2,
        2,2,2, 2,2,2, 2,2,2, 2,2,2,
        2,2,2,2,

        3,3,3, 3,3,3, 3,3,3, 3,3,3,
        3,3,

        103,103,103, 103,103,103, 103,103,103, 103,103,103,
        103,103,

        113,113,113, 113,113,113, 113,113,113, 113,113,113,
        113,113,113,113,113
    };

    /// <summary>
    /// Relative weight of each row within its group. Shop_Discharge_List divides a row's weight by
    /// its group's total, so only ratios inside a group matter. This array must be at least as long
    /// as aGachaIDList.
    /// </summary>
    public static int[] aRateList = new int[]
    {
        100,100,100, 100,100,100, 100,100,100, 100,100,100,
        100,100,100, 100,100,100, 100,100,100, 100,100,100,
        100,100,100, 100,100,100, 100,100,100, 100,100,100,

        50,50,50,50, 50,50,50,50,
        100,100,100, 100,100,100, 100,100,100, 100,100,100,
        100,100,100, 100,100,100, 100,100,100, 100,100,100,
        100,100,100,100, 100,100,100,100,

        100,100,100, 100,100,100, 100,100,100,
        25,25,25,25,25,

        500,500,500,500,500,
        100,100,100, 100,100,100, 100,100,100,

        100,100,100, 100,100,100, 100,100,100,
        25,25,25,25,25,
        1000,1000,1000
    };

    /// <summary>
    /// Ball id for each row, looked up in ball_master by Shop_Discharge_List. It must be at least
    /// as long as aGachaIDList, and within one displayed gacha an id may appear only once, since
    /// that list keys a Dictionary by it.
    /// </summary>
    public static int[] aContentIDList = new int[]
    {
        3103,3203,3303,3403, 3104,3204,3304,3404, 3105,3205,3305,3405, 3106,3206,3306,3406, 3107,3207,3307,3407, 3108,3208,3308,3408, 3508, 3608, 3109,3209,3309,3409,3509, 3110,3210,3310,3410,3610, 
        
        5108, 5205, 5308,5309,5310, 5404, 5504, 5609, 
        5101, 5102, 5103, 5104, 5105, 5106, 5107,
        5201, 5202, 5203, 5204,
        5301, 5302, 5303, 5304, 5305, 5306, 5307,
        5401, 5402, 5403,
        5501, 5502, 5503,
        5601, 5602, 5603, 5604, 5605, 5606, 5607, 5608,
        
        7102,7202,7302,7401,7402,7501,7502,7602,7603,7404,7305,7203,7104,
        7504,7504,7104,7203,7404,7305,

        7102,7202,7302,7401,7402,7501,7502,7602,7603,
        7102,7202,7302,7401,7402,7501,7502,7602,7603,
        7404,7305,7203,7104,7504,
        7307,7106,7205
    };

    /// <summary>
    /// Name keys grouped under tier labels; InitDataList builds its rows without them.
    /// </summary>
    public static string[] aCommentList = new string[]
    {
        //Common
        "monster_29","monster_343","monster_81","monster_341","monster_31","monster_334","monster_338","monster_332",
        "monster_53","monster_283","monster_281","monster_287","monster_302","monster_107","monster_297","monster_109",
        "monster_89","monster_91","monster_355","monster_93","monster_97","monster_347","monster_349","monster_41","monster_47","monster_45",
        "monster_97","monster_347","monster_349","monster_41","monster_47","monster_45",
        "monster_97","monster_347","monster_349","monster_41",

        //UnCommon
        "monster_75","monster_129",
        "monster_77","monster_133",
        "monster_131",
        "monster_21","monster_63","monster_67",
        "monster_79",
        "monster_7",
        "monster_79","monster_79",
        "monster_23",

        //Rare
        "monster_327", "monster_149", "monster_71", "monster_317", "monster_119", "monster_129",
        "monster_55", "monster_15", "monster_15", "monster_61", "monster_17","monster_15", 
        "monster_51", "monster_111", "monster_65", "monster_155", "monster_115", "monster_61", "monster_47",
        "monster_319", "monster_319", "monster_319", "monster_319", "monster_329", "monster_5", "monster_47",
        "monster_51", "monster_1", "monster_123", "monster_133", "monster_3", "monster_27", "monster_13",
        "monster_11", "monster_19", "monster_193", "monster_159", "monster_173", "monster_175", "monster_167",
        "monster_185",
        //Legend
        "monster_185", "monster_167", "monster_175", "monster_159", "monster_173", "monster_1", "monster_123", "monster_133",
        "monster_3", "monster_27", "monster_13", "monster_11", "monster_19", "monster_193",
        "monster_1", "monster_123", "monster_133", "monster_3", "monster_27", "monster_13","monster_11", "monster_19", "monster_193",
        "monster_159", "monster_173", "monster_175", "monster_167", "monster_185",
        //Ultimate
        "equip_seed_tree", "equip_nasa","equip_anima"

    };


    /// <summary>
    /// Lazy accessor: creates and fills the list once, and later calls return the filled list
    /// without rebuilding it.
    /// </summary>
    public static List<static_gacha_group_item> GetGroupData()
    {
        if(mGroupDataList==null)
        {
            mGroupDataList = new List<static_gacha_group_item>();
            InitDataList();
        }
        return mGroupDataList;
    }

    /// <summary>
    /// Numbers rows from 1 in array order and marks every row as type ball. The row count follows
    /// aGachaIDList.Length.
    /// </summary>
    static void InitDataList()
    {
        int id = 1;
        for(int i=0;i< aGachaIDList.Length;i++)
        {
            static_gacha_group_item oInfo = new static_gacha_group_item();
            oInfo.id = id;
            oInfo.gacha_id = aGachaIDList[i];
            oInfo.rate = aRateList[i];
            oInfo.content_id = aContentIDList[i];
            oInfo.type = "ball";
            mGroupDataList.Add(oInfo);

            id++;
        }
    }
}
