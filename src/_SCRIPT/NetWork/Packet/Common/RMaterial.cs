using UnityEngine;
using System;

/// <summary>
/// Serializable material entry: an id and how many of it.
/// </summary>
[System.Serializable]
public class RMaterial
{
    public int victim_id;	//	재료 ID
    public int amount;		//	재료 수량

}
