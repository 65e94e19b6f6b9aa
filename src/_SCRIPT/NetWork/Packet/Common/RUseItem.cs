using UnityEngine;
using System;

[System.Serializable]
public class RUseItem
{
    public int item_id;  //	아이템 ID 	
    public int amount;	//	아이템 수량	
}
