using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RBallInfo
{
    public UInt64 ball_key;		//	볼 고유키	
    public int ball_id;	//	볼 ID		
    public int level;		//	볼 레벨	
    public int exp;		//	볼 경험치 	
    public int att;		//	볼 공격력 	
    public int hp;			//	볼 체력	
    public int luck;		//	볼 럭	
    public int speed;		//	볼 스피드 
    public int def;		//	볼 방어력 	
    public int limit_breakthrough;//	리밋 브레이크스루	

    public int skill_id;		//	볼 스킬코드 	
    public int select_skill_id;// 선택된 스킬 
    public int skill_level;	//	볼 스킬레벨	
    public int active_skill_gauge;//	스킬 게이지 	
    public float bounce;	//	볼 반발력	
    public int equip_count;	//	장착 가능 근원 수 	
    public string equip_slot;	//	장착 근원 번호 	

    public int BoostLevel_HP;
    public int BoostLevel_Attack;
    public int BoostLevel_Defence;
    public int BoostLevel_Tech;
    public int BoostLevel_Luck;

    /// <summary>
    /// Outer index is the upgrade stage and inner entries are that stage's materials.
    /// </summary>
    public List<List<int>> upgrade_slot_list;	//	강화 재료 리스트	[5<강화단계>, n<강화재료>]
    public List<List<int>> before_upgrade_slot_list;	//	강화 전 재료 리스트	[5<강화단계>, n<강화재료>]
    public string is_equiped;	//	장착유무	
    public string is_adventure;	//	모험장착유무	
    public DateTime create_date;	//	생성일자	
    public List<REquipInfo> equip_info;

    public RBallInfo() { }
    /// <summary>
    /// Copies only the fields listed below. skill_id, select_skill_id, active_skill_gauge, bounce,
    /// equip_count, the BoostLevel fields, is_equiped, is_adventure and create_date keep their
    /// defaults.
    /// </summary>
    public RBallInfo(RFriendInfo friendinfo)
    {
        this.ball_key = friendinfo.ball_key;
        this.ball_id = friendinfo.ball_id;
        this.level = friendinfo.level;	//	볼 레벨	
        this.exp = friendinfo.exp;		//	볼 경험치 	
        this.att = friendinfo.att;		//	볼 공격력 	
        this.hp = friendinfo.hp;		//	볼 체력	
        this.luck = friendinfo.luck;	//	볼 럭	
        this.speed = friendinfo.speed; //	볼 스피드 
        this.def = friendinfo.def;		//	볼 방어력 	
        this.limit_breakthrough = friendinfo.limit_breakthrough;//	리밋 브레이크스루	
        this.skill_level = friendinfo.skill_level;	//	볼 스킬레벨	

        this.equip_slot = friendinfo.equip_slot;//	장착 근원 번호 	
        // The lists are assigned by reference, not copied, so changing them here also changes the
        // friend's lists.
        this.upgrade_slot_list = friendinfo.upgrade_slot_list;//	강화 재료 리스트	[5<강화단계>, n<강화재료>]
        this.before_upgrade_slot_list = friendinfo.before_upgrade_slot_list;//	강화 전 재료 리스트	[5<강화단계>, n<강화재료>]

        this.ball_key = friendinfo.ball_key;
        // Also shared by reference with friendinfo.
        this.equip_info = friendinfo.equip_info;
    }
}
