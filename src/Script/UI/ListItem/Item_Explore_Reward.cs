/*
 * Shows one exploration reward entry: a thumbnail and a localized name, both derived from its
 * TypeIdCount. Create_Item instantiates the prefab, names it after the reward type, fills it and
 * places it under a parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Explore_Reward : BaseItemFrame
{
	[SerializeField]
	private Image reward_thumbnail = null;
	[SerializeField]
	private Text reward_name = null;

	/// <summary>
	/// Set by Set_Data and read by the click handler's type switch.
	/// </summary>
	private TypeIdCount reward_info = null;

	protected override void Awake()
	{
		base.Awake();
		str_prefab_name = "prefab_ui_item_explore_reward";

		Set_Event_CallBack( Default_ClickEvent, Default_PressEvent );
	}
	
	public override void Set_Data( object[] item_data )
	{
		reward_info = (TypeIdCount)item_data[0];

		// Thumbnail path and label both come from Util helpers that take the whole TypeIdCount.
		string thumbnail = Util.TypeIdCountToThumbnail( reward_info );
		reward_thumbnail.sprite = Util.LoadTextureToSprite( thumbnail );
		reward_name.text = Util.TypeIdCountToLocale ( reward_info );
	}

	// 정적 객체
	public static Item_Explore_Reward Create_Item( TypeIdCount info, Transform parent, Vector3 position, Vector3 scale )
	{
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_explore_reward" ) as GameObject; // 프리팹을 생성
		Item_Explore_Reward temp_obj = temp.GetComponent<Item_Explore_Reward>();
		
		// 이름 세팅
		temp_obj.name = string.Format( "reward_{0:0000}", info.Type.ToString() ); 
		temp_obj.Set_Data( new object[] { info } );
		
		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale; // 트랜스 폼 세팅해줌
		temp.transform.localPosition = position;
		
		return temp_obj; // 반환
	}

	// 이벤트 핸들러
	// -----------------------------------------------
	public override void Default_ClickEvent( BaseItemFrame item_obj )
	{
		// Every listed type has an empty case and there is no default, so a click changes nothing
		// for any type.
		switch( reward_info.Type )
		{
		case 1 : // IDLE 코인
			break;
		case 2 : // IDLE 딸기
			break;
		case 3 : // IDLE 보석
			break;
		case 4 : // IDLE 타원날짜
			break;
		case 5 : // 해적코인
			break;
		case 6 : // 고블린 코인
			break;
		case 7 : // 경험치
			break;
		case 8 : // 장비템
			break;
		case 9 : // 소모품
			break;
		case 10: // 몬스터 볼
			break;
		}
	}

	/// <summary>
	/// Overrides the base press handler with no action.
	/// </summary>
	public override void Default_PressEvent( BaseItemFrame item_obj )
	{

	}
	// -----------------------------------------------

}
