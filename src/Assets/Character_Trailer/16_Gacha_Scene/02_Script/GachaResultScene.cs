/*
 * Shows the first pending gacha reward from the shared GachaRewardData list. It looks up the
 * reward's rarity and image in the monster, equip or material tables, textures the display meshes,
 * and spawns a container prefab that matches the rarity. OnNextResult drops that reward; it then
 * either asks SceneControl for the result scene again with the next reward at index 0, or clears
 * the list and calls GH_Global.OnMovieEnd when none are left.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaResultScene : MonoBehaviour
{
	private const string CONTAINER_PATH = "Prefab/Gacha/{0}.prefab";

	public GameObject			mMonsterImage;
	public GameObject			mOrihalconFrame;
	public List<GameObject>		mRarerityFrame;
	
	private bool mIsChangedScene;
	
	/// <summary>
	/// Indexed by equip rarity to pick the frame texture put on mOrihalconFrame.
	/// </summary>
	private string[] FRAME_IMG_NAME =
	{
		"None",
		"FlameCommon",
		"FlameUnCommon",
		"FlameRare",
		"FlameSuperRare",
		"FlameLegend"
	};

	private string[] CONTAINER_FILE_NAMES =
	{
		"None",
		"Container_008_Normal",
		"Container_008_Normal",
		"Container_008_Rare",
		"Container_008_Rare",
		"Container_008_Rare"
	};
	
	void Start()
	{
		int nRarity = 0;
		// A null list means no pull sequence is in progress, so it is filled with a copy of the
		// user data's gacha rewards.
		if( GachaRewardData.mGachaRewardData == null )
		{
			//테스트용
			GachaRewardData.mGachaRewardData = new List<RReward>( Singletone<UserDataManager>.Instance.Get_Gacha_Info() );
		}
		
		int   mRewardID = GachaRewardData.mGachaRewardData[0].base_id;
		string imgPath = string.Empty;

		switch( GachaRewardData.mGachaRewardData[0].base_type )
		{
			case (int)REWARD_TYPE.MONSTER :
				static_ball_item staticBall	= Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(mRewardID);
				imgPath = Util.Get_ImgPath( IMG_PATH_TYPE.MONSTER, staticBall.resource_name );
				nRarity = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(mRewardID).rarity_id;
				break;

			case (int)REWARD_TYPE.EQUIP :
				nRarity = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(mRewardID).rarity_id;
				// For equipment, imgPath is used twice: first for the rarity frame texture, then
				// reassigned to the equip image that goes on mMonsterImage below.
				imgPath = Util.Get_ImgPath( IMG_PATH_TYPE.BOX_IMAGE, FRAME_IMG_NAME[nRarity] );
				mOrihalconFrame.SetActive( true );
				mOrihalconFrame.GetComponent<MeshRenderer>().material.mainTexture = Util.LoadTextureToSprite( imgPath ).texture;
				imgPath = Util.Get_ImgPath( IMG_PATH_TYPE.EQUIP, mRewardID.ToString() );
				nRarity = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(mRewardID).rarity_id;
				break;
		}
		
		// When the image can't be loaded, the mesh keeps its current texture.
		if(Util.LoadTextureToSprite(imgPath) != null)
		{
			mMonsterImage.GetComponent<MeshRenderer>().material.mainTexture = Util.LoadTextureToSprite( imgPath ).texture;
		}

		switch(GachaRewardData.mGachaRewardData[0].type)
		{
			case (int)REWARD_TYPE.GOLDEN_BALL :
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WELLET), "ui_icon_goldenball");
				break;
			case (int)REWARD_TYPE.MAIN_FRIENDSHIP_POINT :
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WELLET), "ui_icon_goldenball");
				break;
			case (int)REWARD_TYPE.STAR_JEWEL :
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WELLET), "ui_icon");
				break;
			case (int)REWARD_TYPE.IAP :
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WELLET), "ui_ticket_0");
				break;
			case (int)REWARD_TYPE.FRIENDSHIP_POINT:
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.WELLET), "Ui_fp");
				break;
			// Material rewards take nRarity from the material table, and that value then picks the
			// container prefab below.
			case (int)REWARD_TYPE.MATERIAL :
				mRewardID = GachaRewardData.mGachaRewardData[0].id;
				string temp_Str = Singletone<DataTableManager>.Instance.material_table_DataTable.GetData(mRewardID).thumbnail_name;
				imgPath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MATERIAL), temp_Str);
				nRarity = Singletone<DataTableManager>.Instance.material_table_DataTable.GetData(mRewardID).rarity;
				break;
		}
		//오리할콘
		if(GachaRewardData.mGachaRewardData[0].base_type == (int)REWARD_TYPE.EQUIP)
        {
            mMonsterImage.transform.localScale = new Vector3( 50, 1, 50 );
            mOrihalconFrame.transform.localScale = new Vector3( 70, 1, 70 );
			// Frames are stored from rarity 1 upward, so rarity 3 turns on element 2; nRarity must
			// be at least 1 here.
			mRarerityFrame[nRarity - 1].SetActive( true );
		}

		// CONTAINER_FILE_NAMES maps rarity 1–2 to the normal prefab and 3–5 to the rare one.
		GameObject obj = ResourceManager.Instance.Create( string.Format( CONTAINER_PATH, CONTAINER_FILE_NAMES[nRarity] ), false ) as GameObject;
		
		obj.transform.localPosition = Vector3.zero;
	}

	public void OnNextResult()
	{
		// Repeated calls, such as a second press before the scene request takes effect, are
		// ignored; the flag is set at the end for both branches.
		if( mIsChangedScene )
			return;

		// Removing the head makes the next reward index 0, which both Start here and
		// UI_GachaResultPanel read.
		GachaRewardData.mGachaRewardData.Remove(GachaRewardData.mGachaRewardData[0]);
		if( GachaRewardData.mGachaRewardData.Count == 0 )
		{
			//제거 
			GachaRewardData.mGachaRewardData.Clear();
			// Nulling the static list lets the next pull sequence refill it through the null check
			// in Start.
			GachaRewardData.mGachaRewardData = null;
			GH_Global.OnMovieEnd();
		}
		else
		{
			SingletoneMonobehaviour<SceneControl>.Instance.SceneState( (int)SceneControl.eSceneType.RESULT_SCENE );
		}

		mIsChangedScene = true;
	}
}
