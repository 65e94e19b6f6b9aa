/*
 * Holds one reward entry and fills it from one of three packet payload shapes. Generic reward data
 * sets type, id and amount. Ball and equipment data set the fixed type codes 8 and 9, a
 * total_amount of one and the key; only equipment data copies stat values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RReward
{
    public enum MONSTER_KEY
    {
        basic = 0,
    }

    public int base_type;
    public int base_id;

    public int type;
    public int id;
    public int amount;
    public int total_amount;
    
    //볼, 장비
    public UInt64 key;
    public int atk;
    public int hp;
    public int sp;
    public int luck;
    public int speed;
    public int def;

    public RReward() {}
    public RReward(GAME_PACKET_DATA.RewardData data)
    {
        this.type = data.CostType;
        this.id = data.CostId;
        this.amount = data.CostAmount;
    }
    public RReward(GAME_PACKET_DATA.RewardBallData data)
    {
        // Ball rewards never set atk, hp or the other stats, so they stay at the int default of
        // zero.
        this.type = 8;
        this.id = data.BallId;
        this.total_amount = 1;
        this.key = data.BallIndex;
    }
    public RReward(GAME_PACKET_DATA.RewardEquipData data)
    {
        this.type = 9;
        this.id = data.EquipId;
        this.total_amount = 1;
        this.key = data.EquipIndex;
        this.atk = data.Atk;
        this.hp = data.Hp;
        this.sp = 0;
        this.luck = data.Luck;
        this.speed = data.Speed;
        this.def = data.Def;        
    }
}
