/*
 * Drives the gacha opening animation. At start it takes the highest rarity among the pulled
 * rewards, rolls each configured production condition, and pushes each result into that entry's
 * Animators as a bool parameter. Each frame it then waits for the main animator, found by object
 * name, and asks SceneControl for the result scene once the mouse is released or the last
 * animation state has played through.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaProductionScene : MonoBehaviour 
{
	private const int	IS_PLAY_WRONG_RARE = 500;	//확률연출이 발생하는 임의의 값, 100이 1% 
	private const int	IS_PLAY_SUPER_RARE = 1000;
	private const int	IS_PLAY_FLOWER_CACTUAR = 2000;		//사인 나올 확률
	private const int	IS_PROBABILITY_TEST = 5000;

	public enum ConditionType
	{
		IS_SUPER_RARE,
		RARE_WRONG,
		SUPER_RARE_CACTUAR,
		SUPER_RARE_FLOWER_CACTUAR,
		PROBABILITY_TEST,
	}

	[System.Serializable]
	public class StochasticProductionData
	{
		public string ConditionKey;
		public ConditionType ConditionType;
		public Animator[] Animators;
		public bool IsCondition;
	}


	public string mMainTarget;
	public string mLastAnimationKey;
	public AnimatorStateInfo mAnimStateInfo;

	public List<StochasticProductionData> mProductionDataList;

	private Animator mMainAnimator;
	private bool mIsChangedScene;
	private int mRarerity;
	private List<RReward> Gacha_Reward;

	private void Start()
	{
		Gacha_Reward = Singletone<UserDataManager>.Instance.Get_Gacha_Info();
		int iRarity = 0;
		foreach(RReward iReward in Gacha_Reward )
		{
			iRarity = AskRarityFromRReward(iReward);
			// Keeps the maximum, so rewards that AskRarityFromRReward maps to 0 never lower it.
			if( mRarerity < iRarity )
			{
				mRarerity = iRarity;
			}
		}
		GetDammyStochasticData( mRarerity );


		// This must run after GetDammyStochasticData so the animators receive the rolled values;
		// entries that hit the default case keep their serialized IsCondition.
		foreach( var iData in mProductionDataList )
		{
			foreach( Animator iAnimator in iData.Animators )
			{
				iAnimator.SetBool( iData.ConditionKey, iData.IsCondition );
			}
		}
	}

	private void Update()
	{
		if( mMainAnimator == null )
		{
			// The target may not exist yet, so the lookup is retried every frame, and nothing else
			// in Update runs until it is found.
			if( GameObject.Find( mMainTarget ) != null )
			{
				mMainAnimator	= GameObject.Find( mMainTarget ).transform.GetComponent<Animator>();
			}
			else
			{
				return;
			}
		}
		
		mAnimStateInfo = mMainAnimator.GetCurrentAnimatorStateInfo(0);
		
		// The flag makes the scene request fire only once, even while the condition stays true on
		// later frames.
		if( !mIsChangedScene )
		{
			if( Input.GetMouseButtonUp(0) || (mAnimStateInfo.IsName(mLastAnimationKey) && mAnimStateInfo.normalizedTime >= 1.0f) )
			{
				mIsChangedScene = true;
				
				SingletoneMonobehaviour<SceneControl>.Instance.SceneState( (int)SceneControl.eSceneType.RESULT_SCENE );
			}
		}
	}


	private int AskRarityFromRReward( RReward iRReward )
	{
		//GachaDataManager 가 잇지만 static_data참조를 못하니 이렇게 사요한다.

		switch (iRReward.type)
		{
			case (int)REWARD_TYPE.MONSTER :
				return Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(iRReward.id).rarity_id;
				

			case (int)REWARD_TYPE.EQUIP :	
				return Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(iRReward.id).rarity_id;
		}
		return 0;
	}


	private void GetDammyStochasticData( int iRarity )
	{
		foreach( var iData in mProductionDataList )
		{
			switch( iData.ConditionType )
			{
				case ConditionType.IS_SUPER_RARE :
					// Only a highest rarity of exactly 4 counts; a 5 leaves this false.
					iData.IsCondition = (iRarity == 4);
					break;

				case ConditionType.RARE_WRONG :
					iData.IsCondition = AskProbability( IS_PLAY_WRONG_RARE );
					break;

				case ConditionType.SUPER_RARE_CACTUAR :
					iData.IsCondition = AskProbability( IS_PLAY_SUPER_RARE );
					break;

				case ConditionType.SUPER_RARE_FLOWER_CACTUAR :
					iData.IsCondition = AskProbability( IS_PLAY_FLOWER_CACTUAR );
					break;

				case ConditionType.PROBABILITY_TEST :
					iData.IsCondition = AskProbability( IS_PROBABILITY_TEST );
					break;


				default :
					break;
			}
		}
	}

	private bool AskProbability( int iData )
	{
		// The integer overload excludes the upper bound, so values run from 0 to 10000, which is
		// 10001 outcomes. A threshold of 500 is true for 0 to 499, which is 500/10001 or just
		// under 5%.
		int nRandomValue = Random.Range(0, 10000 + 1); 	//100.00% 까지니까 

		return ( nRandomValue < iData );
	}
}
