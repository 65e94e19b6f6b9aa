using UnityEngine;
using System;

[System.Serializable]
public class REquipInfo
{	//	장비 정보 입니다	
    public UInt64 equip_key; 			//	장비 고유키	
    public int equip_id; 			//	 장비 ID 	
    public int level; 			//	장비 레벨 	
    public int exp; 			//	장비 경험치	
    public int atk; 			//	장비 공격력	
    public int hp; 			//	장비 체력 	
    public int luck; 			//	장비 럭	
    public int speed; 			//	장비 스피드	
    public int def; 			//	장비 방어력	
    public int sp; 			//	장비 스킬포인트
    public string is_equiped; 		//	장착유무	
    public DateTime create_date; //	생성일자 

    /// <summary>
    /// Builds fresh equipment at the given level with exp 0. Stats start at the master table's
    /// minimums for equipid.
    /// </summary>
    public REquipInfo(ulong key, int equipid, int _level)
    {
        equip_key = key;
        equip_id = equipid;
        level = _level;
        exp = 0;

        // Every call looks up the master row for equipid.
        static_equip_item item = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(equipid);

        atk = item.min_atk;
        hp = item.min_hp;
        luck = item.min_luck;
        speed = item.min_speed;
        def = item.min_def;        
    }

    public REquipInfo()
    {}
}
