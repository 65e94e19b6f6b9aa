/*
 * Shows one owned equipment item as a list tile: thumbnail, level or max-level marker, rarity
 * icon, a rarity-coloured outline and one stat value. The stat shown depends on the current global
 * sort mode. Set_Data stores the ItemInfo that Copy, Get_Data, the press popup and the Check_*
 * queries all read. The static Create_Item overloads take a uid or an ItemInfo, fill the tile and
 * place it under a parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item_Equip : BaseItemFrame
{

	/// <summary>
	/// Indexed by rarity_id - 1, so rarity 1 uses the first colour and the list needs an entry for
	/// each rarity in use.
	/// </summary>
	[SerializeField]
	private List<Color> color_outline	= null;

	[SerializeField]
	private Image str_thumbnail	= null;
	[SerializeField]
	private Text lbl_level		= null;
	[SerializeField]
	private Image str_grade		= null;
	[SerializeField]
	private Image str_outline	= null;
	[SerializeField]
	private Text lbl_variable	= null;
	[SerializeField]
	private GameObject obj_disable	= null;
	[SerializeField]
	private Text disable_text	= null;
	[SerializeField]
	private GameObject obj_maxlevel = null;


	private ItemInfo Equip_info	= null;

	// 초기화
	// -----------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		str_prefab_name = "prefab_ui_item_equip";

		Set_Event_CallBack( Default_ClickEvent, Default_PressEvent );
	}
	// -----------------------------------------------

	// 기본 세팅
	// -----------------------------------------------
	public override void Set_Data( object[] item_data )
	{
		Equip_info = ( ItemInfo )item_data[0];

		str_thumbnail.sprite = Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath( IMG_PATH_TYPE.EQUIP ), Equip_info.ItemId) );
		lbl_level.text = Equip_info.Level.Value.ToString();
		// The label and the max-level marker use opposite results of the same check, so exactly
		// one is visible.
		lbl_level.gameObject.SetActive(!Equip_info.Check_Max_Level());
		obj_maxlevel.SetActive(Equip_info.Check_Max_Level());
		str_grade.sprite = Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath( IMG_PATH_TYPE.RARITY ), Equip_info.Item_Data.rarity_id ) );
		str_outline.color = color_outline[Equip_info.Item_Data.rarity_id - 1];
		// Fills the stat label right away using the current sort mode.
		SetValue();
	}

	/// <summary>
	/// Passing false clears the stat label; otherwise the shown stat follows
	/// UserDataManager.ItemInfos.CurrentMainSort.
	/// </summary>
	public void SetValue(bool isview = true)
	{
		if(!isview)
		{
			lbl_variable.text = string.Empty;
			return;
		}
		SORT_INDEX state = UserDataManager.ItemInfos.CurrentMainSort;
		switch (state)
		{
		// BASE and GETTIME have no stat of their own and fall through to attack; sort modes not
		// listed leave the previous text in place.
		case SORT_INDEX.BASE:
		case SORT_INDEX.GETTIME:
		case SORT_INDEX.ATTACK:
			lbl_variable.text = Equip_info.Attack.Value.ToString();
			break;
		case SORT_INDEX.HP:
			lbl_variable.text = Equip_info.Hp.Value.ToString();
			break;

		case SORT_INDEX.SPEED:
			lbl_variable.text = Equip_info.Speed.Value.ToString();
			break;

		case SORT_INDEX.RARITY:
			lbl_variable.text = Equip_info.Item_Data.rarity_id.ToString();
			break;
		}
	}

	/// <summary>
	/// Builds a fresh prefab instance that shares Equip_info and the current click and press
	/// handlers.
	/// </summary>
	public override BaseItemFrame Copy()
	{
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_equip" ) as GameObject; // 복사할 프리팹을 생성
		Item_Equip temp_copy = temp.GetComponent<Item_Equip>();

		temp_copy.Set_Data( new object[] { Equip_info } ); // 장비 정보 세팅

		temp_copy.Click_Event = Click_Event; // 이벤트 핸들러 세팅
		temp_copy.Press_Event = Press_Event;

		temp_copy.name = string.Format( "{0}(Copy)", this.name ); // 이름 세팅

		return temp_copy;
	}

	public override object[] Get_Data()
	{
		return new object[] { Equip_info };
	}
	// -----------------------------------------------

	// 부가 기능
	// -----------------------------------------------
	public override void Enable( string msg, bool disable, bool drag )
	{
		obj_disable.SetActive( disable );
		disable_text.text = msg;
		_DragCheck = drag;
	}
	// -----------------------------------------------

	// 이벤트 핸들러
	// -----------------------------------------------
	public override void Default_PressEvent( BaseItemFrame item_obj )
		{
			// Opens the item status popup with this item and no close callback.
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_itemstatus", new object[] { Equip_info }, null );
	}
	// -----------------------------------------------

	// 정적 생성자
	// -----------------------------------------------
	public static Item_Equip Create_Item( ulong uid, Transform parent, Vector3 position, Vector3 scale )
	{
		// ItemInfo
		ItemInfo itemInfo = UserDataManager.ItemInfos.GetData( uid );
		// Looks up the owned item by uid and reuses the ItemInfo overload.
		return Create_Item( itemInfo, parent, position, scale );
	}


	public static Item_Equip Create_Item( ItemInfo info, Transform parent, Vector3 position, Vector3 scale )
	{
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_equip" ) as GameObject; // 프리팹을 생성
		Item_Equip temp_obj = temp.GetComponent<Item_Equip>();
		// A UId of 42 gives the name "equip_0042".
		temp_obj.name = string.Format( "equip_{0:0000}", info.UId ); // 이름 세팅
		
		temp_obj.Set_Data( new object[] { info } ); // 값 세팅
		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale; // 트랜스 폼 세팅해줌
		temp.transform.localPosition = position;

		return temp_obj; // 반환
	}

	// Uid 가져옴
	// 0을 반환하면 Null 객체임( 비어있음 )
	public ulong Get_Uid()
	{
		return Equip_info.UId;
	}

	public bool Check_Lock()
	{
		return Equip_info.Lock;
	}

	public bool Check_Max_Level()
	{
		return Equip_info.Level.Value >= Equip_info.Item_Data.max_level;
	}

	public bool Check_Use()
	{
		// Reports the item's isRegist flag as its in-use state.
		return Equip_info.isRegist;
	}
}
