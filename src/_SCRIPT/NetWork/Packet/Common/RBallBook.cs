/*
 * Plain serializable record pairing a user index with a ball index.
 */
using UnityEngine;

[SerializeField]
public class RBallBook
{
    public int user_idx;		//	유저번호	
    public int ball_idx;			//	볼번호	
}
