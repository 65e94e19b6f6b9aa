/*
 * Spawns one container prefab per pulled gacha reward and picks the prefab from the reward's
 * rarity in the monster or equip table. The rewards are sorted by rarity, lowest first, so slot 0
 * of mContainerNodes gets the lowest-rarity container.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaIntroduction_Trailer : MonoBehaviour
{
	private const string CONTAINER_PATH = "Prefab/Gacha/{0}.prefab";
	
	public Transform[] mContainerNodes;
	
	/// <summary>
	/// Indexed by rarity: 1 and 2 pick the normal container, and 3 to 5 pick the rare one.
	/// </summary>
	private string[] CONTAINER_FILE_NAMES =
	{
		"None",
		"Container_Normal",
		"Container_Normal",
		"Container_Rare",
		"Container_Rare",
		"Container_Rare"
	};

	private void Start()
	{
		// Despite its name, this counts the containers placed so far and is the slot index into
		// mContainerNodes, so that array needs at least one entry per reward.
		int nRarity = 0;
		List<RReward> RewardList = new List<RReward>( Singletone<UserDataManager>.Instance.Get_Gacha_Info() );
		RewardList.Sort( ( a, b ) =>
		{
			return GetRarity( a ) - GetRarity( b );
		});
        
		foreach( RReward iReward in RewardList )
		{
			GameObject obj = ResourceManager.Instance.Create( string.Format( CONTAINER_PATH, CONTAINER_FILE_NAMES[GetRarity( iReward )] ), false ) as GameObject;
			obj.transform.SetParent( mContainerNodes[nRarity] );
			obj.transform.localPosition = Vector3.zero;
			
			nRarity++;
		}
	}

	private int GetRarity( RReward iReward )
	{
		if( iReward.base_type == (int)REWARD_TYPE.MONSTER )
			return Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData( iReward.base_id ).rarity_id;
		if( iReward.base_type == (int)REWARD_TYPE.EQUIP )
			return Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData( iReward.base_id ).rarity_id;
		return -1;
	}
}
