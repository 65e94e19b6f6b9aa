using UnityEngine;
using System;

[System.Serializable]
public class RBallDeck
{
    public int deck_idx;	//	덱 번호	
    public UInt64 ball_idx1;//	볼 고유 번호	
    public UInt64 ball_idx2;//	볼 고유 번호	
    public UInt64 ball_idx3;//	볼 고유 번호
}
