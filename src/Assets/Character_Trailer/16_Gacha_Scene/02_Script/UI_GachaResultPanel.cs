/*
 * Runs the result panel for the first pending gacha reward. Start hides the reveal effects and
 * fills in the name, rarity icon and material image. Update then waits for the main animation to
 * pass mGetRarityFontStartTime before revealing the rarity text, effects and child objects.
 * Material-type rewards also wait on their icon's animation; in a multi-pull, a reward that turned
 * into a material calls GachaResultScene.OnNextResult on its own after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_GachaResultPanel : MonoBehaviour
{
	public Animator				mMainAnimator;
	public string 				mLastAnimationKey;
	public float				mGetRarityFontStartTime;
	public AnimatorStateInfo	mAnimStateInfo;

	public GameObject			mNewIcon;
	public GameObject			mRarityIcon;
	public GameObject			mRarerityTextMain;	//HIT! 의 텍스트
	public List<GameObject>		mRarerityText;
	public List<GameObject>		mRarerityBackEffect;

	public Text					mMonsterName;
	public GameObject			mLightEffect;
	public GameObject			mOrihalconIcon;
	public Image				mMaterialImage;
	public string				mMaterialAnimationKey;
	public float				mGetFontStartTime;
	public GameObject			mNextButton;
	public MeshRenderer			mMonsterMesh;
	public GachaResultScene		mGachaResultScene;
	

	/// <summary>
	/// Seconds after IsProductionEnd before the automatic OnNextResult call.
	/// </summary>
	private float DELAY_COUNT = 0.75f;
	private bool IsProductionEnd = false;

	private RReward mReward;
	private int mRarity;
	private bool mIsMultiple = false;
	private bool mIsAlreadyGet = false;

	private string[] RarityIconFileName =
	{
		"NONE",
		"Gacha_CommonIcon",
		"Gacha_UnCommonIcon",
		"Gacha_RareIcon",
		"Gacha_SuperRareIcon",
		"Gacha_LegendIcon"
	};

	private string[] RarityOrihalconFileName =
	{
		"NONE",
		"Gacha_CommonOrihalconIcon",
		"Gacha_UnCommonOrihalconIcon",
		"Gacha_RareOrihalconIcon",
		"Gacha_SuperRareOrihalconIcon",
		"Gacha_SuperRareOrihalconIcon"
	};
	
	void Start()
	{
		mRarerityTextMain.SetActive( false );
		mNewIcon.SetActive( false );
		for(int i = 0; i < mRarerityText.Count; i++)
		{
			mRarerityText[i].SetActive( false );
		}
		for(int i = 0; i < mRarerityBackEffect.Count; i++)
		{
			mRarerityBackEffect[i].SetActive( false );
		}
		mLightEffect.SetActive( false );
		mLightEffect.SetActive( false );

		if( GachaRewardData.mGachaRewardData == null )
		{
			//테스트용
			GachaRewardData.mGachaRewardData = new List<RReward>( Singletone<UserDataManager>.Instance.Get_Gacha_Info() );
		}
		mReward					= GachaRewardData.mGachaRewardData[0];
		mRarity					= 0;
		uint uiRewardkey = (uint)mReward.key;
		// Case 6 sets only the name, so mRarity stays 0 and the icon tables use their index-0
		// entries.
		switch(mReward.base_type)
		{
		case 8:
			mMonsterName.text 	= Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, mReward.base_id);
			mRarity				= Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(mReward.base_id).rarity_id;
			
			break;

		case 9:
			mMonsterName.text 	= Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.equip_name_locale, mReward.base_id);
			mRarity				= Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(mReward.base_id).rarity_id;
			break;

		case 6:
			mMonsterName.text 	= Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.materials_name_locale, mReward.id);
			break;
		}
		
		string imgPath	= string.Empty;
		// Both file tables cover rarities 0 to 5, so mRarity must stay in that range.
		imgPath = RarityIconFileName[mRarity];
		imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), imgPath);
		mRarityIcon.GetComponent<Image>().sprite = Util.LoadTextureToSprite(imgPath);
		mRarityIcon.GetComponent<Image>().SetNativeSize();
		
		imgPath = RarityOrihalconFileName[mRarity];
		imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MATERIAL), imgPath);
		// When the file can't be loaded, the material sprite is left as it was.
		if( Util.LoadTextureToSprite(imgPath) != null )
		{
			mMaterialImage.sprite = Util.LoadTextureToSprite(imgPath);
		}


		//멀티면 넥스트 버튼을 없앤다.
		mIsMultiple		= GachaRewardData.mGachaRewardData != null && GachaRewardData.mGachaRewardData.Count > 1;

		//기획변경으로 인해 다시 마테리알만 뽑은게 중복일때 ..샤바라!
		mIsAlreadyGet	= mReward.base_type != (int)REWARD_TYPE.MATERIAL  && mReward.type == (int)REWARD_TYPE.MATERIAL;
	}

	void Update()
	{
		mAnimStateInfo = mMainAnimator.GetCurrentAnimatorStateInfo(0);

		// 마테리알 살짝 보여주고 다음으로 넘어가자
		if( IsProductionEnd )
		{
			// After reaching zero, the check passes on every later frame, so OnNextResult can be
			// called repeatedly; GachaResultScene ignores every call after the first.
			if( (DELAY_COUNT -= Time.deltaTime) <= 0.0f )
			{
				if( mIsMultiple && mIsAlreadyGet )
				{
					mGachaResultScene.OnNextResult();
				}
			}
			
			return;
		}
		
		// Nothing is revealed before this point; after it, the block repeats each frame until
		// production ends.
		if(mAnimStateInfo.IsName(mLastAnimationKey) && mAnimStateInfo.normalizedTime >= mGetRarityFontStartTime)
		{
			mLightEffect.SetActive( true );
			
			mRarerityTextMain.SetActive( true );

			uint uiRewardkey = (uint)mReward.key;
			switch(mReward.base_type)
			{
			case 8:

				//TOP_유저는 mReward.key 가 0 발올스가 아닌건 몽스터면 새로나온거다.
				if(uiRewardkey != (uint)RReward.MONSTER_KEY.basic)
				{
					mNewIcon.SetActive( true );
				}

				// The lists are stored from rarity 1 upward, so rarity 2 shows element 1.
				mRarerityText[mRarity-1].SetActive( true );
				mRarerityBackEffect[mRarity-1].SetActive( true );
				break;

			case 9:
				mRarerityText[mRarity-1].SetActive( true );
				mRarerityBackEffect[mRarity-1].SetActive( true );
				break;

			case 6:
				// With mRarity at 0 here, the first back effect is used and no rarity text is
				// shown.
				mRarerityBackEffect[0].SetActive( true );
				break;
			}

			// 장비랑 스톤 오리할콘 운석 추가.
			if(mReward.type == (int)REWARD_TYPE.MATERIAL)
			{
				mOrihalconIcon.SetActive( true );
				mMaterialImage.enabled = true;
				mMonsterMesh.material.color = Color.gray;
				
				AnimatorStateInfo mAnimStateInfo_Orihalcon = mOrihalconIcon.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
				// Only this branch sets IsProductionEnd, so non-material rewards never
				// auto-advance.
				if(mAnimStateInfo_Orihalcon.IsName(mMaterialAnimationKey) && mAnimStateInfo_Orihalcon.normalizedTime >= mGetFontStartTime)
				{
					// Guards the mRarity-1 index for rewards whose rarity stayed 0.
					if( mRarity > 0 )
					{
						mRarerityText[mRarity-1].SetActive( true );
						mRarerityBackEffect[mRarity-1].SetActive( true );
					}

					IsProductionEnd = true;
					if( !mIsMultiple ) mNextButton.SetActive( true );	//멀티 뽑기의 들어오는 양이 구조상 딜레이가 길어 다음 결과로 넘어가기 버튼을 보여주지 않는다. ... 기획자님하고 합의 하에 버튼을 없앤다. 결과가 나오면 바로 다음 결과로 넘어감.
				}
			}
			else {
				mNextButton.SetActive( true );
			}

			// 자식으로 있는 모든 객체들 SetActive(true) 처리
			foreach(Transform child in this.gameObject.transform)
			{
				if(child.name == mNewIcon.name){
					continue;
				}
				if(child.name == mOrihalconIcon.name){
					continue;
				}
				if(child.name == mNextButton.name){
					continue;
				}
				child.gameObject.SetActive(true);
			}
		}
	}
}
