/*
 * Shows one monster ball as a list tile: thumbnail, level label or max-level badge, limit-break
 * suffix, new marker, element icon, rarity grade and rarity frame. The static Create_Item
 * overloads build the prefab from one of four sources: a room record, a master-table id, an owned
 * uid or a MonsterInfo. Each then fills the tile, parents it and places it. The object[] Set_Data
 * stores the MonsterInfo in char_info and forwards its fields to the typed Set_Data. Copy,
 * Refresh, the press popup and the Check_* queries all read char_info, so they depend on that path
 * having run; the room-record overload calls the typed Set_Data directly and leaves char_info
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Character : BaseItemFrame
{

	[SerializeField]
	private Image str_thumbnail					= null;
	[SerializeField]
	private Text lbl_level						= null;
	[SerializeField]
	private Text lbl_limite						= null;
	[SerializeField]
	private Image str_type						= null;
	[SerializeField]
	private Image str_grade						= null;
	[SerializeField]
	private GameObject obj_disable				= null;
	[SerializeField]
	private Text disable_text					= null;
	[SerializeField]
	private GameObject obj_notview				= null;
	[SerializeField]
	private GameObject obj_Select				= null;
	[SerializeField]
	private Image elemental_outline				= null;
	[SerializeField]
	private Color[] elemental_outline_colors	=
	{
		Color.red,
		Color.blue,
		Color.yellow,
		Color.cyan,
		Color.white,
		Color.black,
	};
	[SerializeField]
	private Image img_maxlevel = null;
	[SerializeField]
	private GameObject obj_new = null;

	private MonsterInfo char_info				= null;
	/// <summary>
	/// Passed to the status popup on press and reused by Refresh, so a refreshed tile keeps the
	/// type it was created with.
	/// </summary>
	private ITEM_CHARACTER_TYPE item_type = ITEM_CHARACTER_TYPE.MY_BALL;

	/// <summary>
	/// Indexed directly by rarityId in Set_Data, so rarityId must be 0 to 5; for example rarity 3
	/// picks "FlameRare", and anything above 5 throws IndexOutOfRangeException.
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

	// 초기화
	// -----------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		// Set after base.Awake, which stores the prefab name used by the base class for this item
		// kind.
		str_prefab_name = "prefab_ui_item_character";

		// Registers the default click and press handlers; Copy later copies whatever handlers are
		// current.
		Set_Event_CallBack( Default_ClickEvent, Default_PressEvent );
	}
	// -----------------------------------------------

	// 기본 세팅
	// -----------------------------------------------
	public void Set_Data( string ball, int level, int maxlevel, int elementalId, int rarityId, int limite, int spin, bool isnew, ITEM_CHARACTER_TYPE type )
	{
		// Stored before any visuals so later popups and refreshes use the same type.
		item_type = type;
		
		// 썸네일 설정
		// *********************************
		str_thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_THUMBNAIL), ball));
		// *********************************
		
		// 레벨 설정
		// *********************************
		img_maxlevel.gameObject.SetActive(level >= maxlevel);
		// The badge and the label use opposite conditions, so exactly one is visible; for example
		// level 30 of max 30 shows only the badge.
		lbl_level.gameObject.SetActive(level < maxlevel);
		// Text is written even when the label is hidden, so toggling it on later shows the right
		// level.
		lbl_level.text = string.Format("Level.{0}", level);
		// *********************************
		
		// 한계돌파 설정
		// *********************************
		lbl_limite.text = (limite == 0) ? string.Empty : string.Format("+{0}", limite);
		// *********************************

		obj_new.SetActive(isnew);

		// 속성 설정
		// *********************************
		string str_attribute = string.Empty;
		// For elementalId 3 this gives "ui_attribute_3", which is then placed into the BALL_TYPE
		// image path format.
		str_attribute = string.Format("ui_attribute_{0}", elementalId);
		
		str_type.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_TYPE), str_attribute));
		// *********************************
		
		// 등급 이미지 설정
		// *********************************
		str_grade.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(rarityId, 2));
		// *********************************
		elemental_outline.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_TYPE), FRAME_IMG_NAME[rarityId]));
	}

	/// <summary>
	/// Rewrites only the level text, with the number in orange rich text when iLevelUp is true; it
	/// does not touch the max-level badge or label visibility.
	/// </summary>
	public void SetLevel(int iLevel, bool iLevelUp)
	{
		if (iLevelUp == true)
		{
			lbl_level.text = string.Format("Level.<color=#ffa000>{0}</color>", iLevel);
		}
		else 
		{
			lbl_level.text = string.Format("Level.{0}", iLevel);
		}
	}

	public override void Set_Data( object[] item_data )
	{
		// Expects item_data[0] to be a MonsterInfo and item_data[1] a boxed ITEM_CHARACTER_TYPE
		// (or its underlying int).
		char_info = ( MonsterInfo )item_data[0];

		// The limit-break value feeds the "+N" label; a value of 0 leaves it blank.
		Set_Data( char_info.Ball_Data.resource_name, char_info.level.Value, char_info.Ball_Data.max_level, char_info.Ball_Data.elemental_id, char_info.Ball_Data.rarity_id, char_info.limit_breakthrough.Value, char_info.Ball_Data.spin_type, char_info.is_new, (ITEM_CHARACTER_TYPE)item_data[1] );
	}

	public override BaseItemFrame Copy()
	{
		// Builds a fresh prefab instance rather than cloning this one; it shares char_info and the
		// handlers, but its type comes from the boxed value 1 rather than from this tile's
		// item_type.
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_character" ) as GameObject; // 복사할 프리팹을 생성
		Item_Character temp_copy = temp.GetComponent<Item_Character>();

		temp_copy.Set_Data( new object[] { char_info, 1 } ); // 캐릭터 정보 세팅

		// Handlers are copied so the copy reacts to click and press the same way as the source.
		temp_copy.Click_Event = Click_Event; // 이벤트 핸들러 세팅
		temp_copy.Press_Event = Press_Event;

		temp_copy.name = string.Format( "{0}(Copy)", this.name ); // 이름 세팅

		return temp_copy;
	}

	/// <summary>
	/// Returns only char_info, without item_type.
	/// </summary>
	public override object[] Get_Data()
	{
		return new object[] { char_info };
	}
	// -----------------------------------------------

	// 이벤트 핸들러
	// -----------------------------------------------
	public override void Default_ClickEvent( BaseItemFrame item_obj )
	{
	}

	public override void Default_PressEvent( BaseItemFrame item_obj )
	{
		// The status popup opens only while the not-viewed cover is hidden, so unseen book entries
		// show nothing on press.
		if (obj_notview.active == false ) // 궁금하면 펼쳐보나보지?
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp( "prefab_ui_dlg_ballstatus", new object[] { char_info, item_type}, OnClickConfirm );
		}
	}
	// -----------------------------------------------

	// 부가 기능들
	// ----------------------------------------------
	public override void Enable( string msg, bool disable = true, bool drag = false )
	{
		// disable=true shows the overlay with msg as its text; drag is stored in the base class
		// flag _DragCheck.
		obj_disable.SetActive( disable );
		disable_text.text = msg;
		_DragCheck = drag;
	}
	// ----------------------------------------------

	// 정적 생성자
	// -----------------------------------------------
	public static Item_Character Create_Item( GAME_PACKET_DATA.RoomUserBallInfo info, Transform parent, Vector3 position, Vector3 scale )
	{
		// A null record or an Id of 0 returns null, and so does an id missing from the ball master
		// table.
		if( info == null || info.Id == 0 ) { return null; }
		
		static_ball_item data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData( info.Id ); // 정보 가져옴
		if( data == null ) { return null; }
		
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_character" ) as GameObject; // 프리팹을 생성
		Item_Character temp_obj = temp.GetComponent<Item_Character>();
		
		// Index 7 gives the name "character_0007".
		temp_obj.name = string.Format( "character_{0:0000}", info.Index ); // 이름 세팅
		// Limit break 0 and not-new are fixed here, and the type is always FRIEND_BALL; char_info
		// is not set on this path.
		temp_obj.Set_Data( data.resource_name, (int)info.Level, data.max_level, data.elemental_id, data.rarity_id, 0, data.spin_type, false, ITEM_CHARACTER_TYPE.FRIEND_BALL);
		
		// The tile is parented first, so the scale and position that follow are local to that
		// parent.
		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale; // 트랜스 폼 세팅해줌
		temp.transform.localPosition = position;
		
		return temp_obj; // 반환
	}

	public static Item_Character Create_Item( int id, Transform parent, Vector3 position, Vector3 scale )
	{
		// An id of 0 returns null; otherwise the tile is built from a level-1 MonsterInfo made
		// from the master row, as a BALL_BOOK item.
		if( id == 0 ) { return null; }

		static_ball_item data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData( id ); // 정보 가져옴
		return Create_Item( new MonsterInfo( data, 1 ), ITEM_CHARACTER_TYPE.BALL_BOOK, parent, position, scale );
	}
	
	public static Item_Character Create_Item( ulong uid, Transform parent, Vector3 position, Vector3 scale )
	{
		// A uid of 0 returns null; otherwise the ball is looked up in the player's monster data
		// and shown as MY_BALL.
		if( uid == 0 ) { return null; }

		MonsterInfo data = UserDataManager.MonsterInfos.GetData( uid );

		return Create_Item( data, ITEM_CHARACTER_TYPE.MY_BALL, parent, position, scale );
	}

	/// <summary>
	/// Common path for the other overloads; the name uses info.Key, so a Key of 12 gives
	/// "character_0012".
	/// </summary>
	public static Item_Character Create_Item( MonsterInfo info, ITEM_CHARACTER_TYPE charactertype, Transform parent, Vector3 position, Vector3 scale )
	{
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_character" ) as GameObject; // 프리팹을 생성
		Item_Character temp_obj = temp.GetComponent<Item_Character>();
		temp_obj.name = string.Format( "character_{0:0000}", info.Key ); // 이름 세팅
		temp_obj.Set_Data(new object[] { info, charactertype});
		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale; // 트랜스 폼 세팅해줌
		temp.transform.localPosition = position;

		return temp_obj; // 반환
	}

	private void OnClickConfirm( int popupId, object value )
	{
		// Callback for the status popup; it only closes that popup by its id.
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp( popupId );
	}
	// -----------------------------------------------
	// Uid 가져옴
	// 0을 반환하면 Null 객체임( 비어있음 )
	public ulong Get_Uid()
	{
		return char_info.Key;
	}

	public int Get_ID()
	{
		return char_info.Ball_Data.ball_id;
	}

	public bool Check_Lock()
	{
		return char_info.is_lock;
	}

	public bool Check_Max_Level()
	{
		return char_info.level.Value >= char_info.Ball_Data.max_level;
	}

	public bool Check_Skill_Max_Level()
	{
		// The cap is read from the ball config table on every call and converted with
		// Convert.ToInt32.
		int sMaxSkillLevel = System.Convert.ToInt32(Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_BALL)["max_skill_level"]);
		return char_info.skill_level.Value >= sMaxSkillLevel;
	}

	public bool Check_Max_Limit()
	{
		int sMaxLimitBreak = System.Convert.ToInt32(Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_BALL)["max_limit_breakthrough"]);
		return char_info.limit_breakthrough.Value >= sMaxLimitBreak;
	}

	// 원정중에 사용중인지 체크
	public bool Check_Adventure()
	{
		return char_info.is_adventure;
	}

	// 파티 등록중인지 체크
	public bool Check_Use()
	{
		// Check_Regist_Party returns -1 when the ball is in no party; any other value counts as in
		// use.
		return UserDataManager.PartyData.Check_Regist_Party( char_info.Key ) == -1 ? false : true;
	}

	public void Refresh()
	{
		// A Key of 0 marks an empty tile, which is left as is.
		if( char_info.Key == 0 ) { return; } // 빈객체

		// Reloads the latest data by key and re-renders with the same item_type.
		char_info = UserDataManager.MonsterInfos.GetData( char_info.Key ); // 정보 갱신
		Set_Data( new object[] { char_info, item_type } ); // 갱신된 객체를 자기자신에게 다시 세팅해줌
	}

	public void Set_BookInfo( BALL_BOOK_TYPE status )
	{
		// Sets the two book overlays for each of the three states; any other value leaves both
		// overlays unchanged.
		switch( status )
		{
		case BALL_BOOK_TYPE.GET_BALL : // 획득함
			obj_disable.SetActive( false );
			obj_notview.SetActive( false );
			break;
		case BALL_BOOK_TYPE.VIEW_BALL : // 보긴했지만 획득하진 못함
			obj_disable.SetActive( true );
			obj_notview.SetActive( false );
			break;
		case BALL_BOOK_TYPE.NOT_VIEW_BALL : // 보지도 않음
			obj_disable.SetActive( false );
			obj_notview.SetActive( true );
			break;
		}
	}

	public void Set_ClickMark(bool onoff)
	{
		// Shows or hides the selection mark only; no data changes.
		obj_Select.SetActive(onoff);
	}
}
