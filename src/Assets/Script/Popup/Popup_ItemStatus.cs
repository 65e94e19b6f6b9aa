/*
 * Shows one piece of equipment: name, level, image, stats, rarity, type, max level and skill, plus
 * a lock toggle. Awake finds the lock button by child path and wires it to send a lock request;
 * the server's reply updates ItemInfo.Lock and the lock icons. Open must run before the lock
 * button is pressed, because the request uses the ItemInfo set there.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_ItemStatus : BasePopUpFrame
{
	[SerializeField]
	private Text 		Item_Name = null;
	[SerializeField]
	private Text 		Item_Level;
	[SerializeField]	
	private Image 		Item_Thumbnail;
	[SerializeField]	
	private Image 		Item_Exp_Bar;
	[SerializeField]	
	private Image 		Item_Rarity;

	[SerializeField]
	private Transform 	Item_Skill_Slot;
	[SerializeField]
	private Text		Item_Skill_Name;
	[SerializeField]
	private Text		Item_Skill_Info;
	[SerializeField]
	private Text		Item_Type;

	[SerializeField]
	private Text		Item_Max_Level;

	[SerializeField]
	private	Status_UI	Item_Status = null;
	

	/// <summary>
	/// These are found by name under Grp_top/Btn_Lock in Awake rather than assigned in the
	/// inspector.
	/// </summary>
	private Button		_Button_LockButton = null;		// 아이템 잠금
	private GameObject	_Object_Lock = null;
	private GameObject	_Object_Unlock = null;

	private ItemInfo	ItemInfo;

	public void OnClickConfirmButton()
	{
		UIManager.Instance.ClosePopUp( PopupId );
	}

	private void OnClickLockButton()
	{
		QPacket tPacket = new QPacket( "equipLockOnOffPage" , PACKET_TYPE.POST );
		tPacket.Params.Add( "equip_key" , ItemInfo.UId.ToString() );
		TestServer.Instance.Send( tPacket , OnChangeItemLockState );
	}
	
	private void OnChangeItemLockState(object[] obj )
	{
		equipLockOnOffPage tResponse = obj[0] as equipLockOnOffPage;
		// The server's is_lock value of 1 means locked; any other value stores unlocked.
		ItemInfo.Lock = ( 1 == tResponse.is_lock );

		UdpateItemLockState();
	}


	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}


	protected override void Awake()
	{
		
		base.Awake();

		// If Grp_top or Btn_Lock is missing, Awake stops early and the popup has no lock toggle.
		Transform	Grp_top	= base.transform.FindChild("Grp_top");

		if( null == Grp_top )	return;

		Transform	Btn_Lock	= Grp_top.FindChild("Btn_Lock");
		
		if( null == Btn_Lock )	return;
		
		// Both icons are set only when Lock and Unlock both exist, and UdpateItemLockState relies
		// on that pairing.
		if( null != Btn_Lock.FindChild("Lock") && null != Btn_Lock.FindChild("Unlock") )
		{
			_Object_Lock	= Btn_Lock.FindChild("Lock").gameObject;
			_Object_Unlock	= Btn_Lock.FindChild("Unlock").gameObject;
		}
		
		_Button_LockButton = Btn_Lock.GetComponent<Button>();
		_Button_LockButton.onClick.AddListener(OnClickLockButton);
		
	}
	
	public override void Close()
	{
		base.Close ();
	}


	public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
	{
		base.Open( popupId , param , onselectEvent );
		
		// param[0] must be the ItemInfo to show.
		this.ItemInfo = (ItemInfo)param[0];
		
		Item_Name.text				= LocaleDataManager.Instance.GetFirstString( LOCALE_DATA.equip_name_locale , this.ItemInfo.ItemId);
		
		Item_Level.text				= this.ItemInfo.Level.Value.ToString();
		
		// The EQUIP and RARITY image paths are format strings filled with the item id and the
		// rarity id.
		Item_Thumbnail.sprite		= Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath(IMG_PATH_TYPE.EQUIP), this.ItemInfo.ItemId ) );

		Item_Status.Set_Value(this.ItemInfo);

		Item_Rarity.sprite			= Util.LoadTextureToSprite( string.Format( Util.Get_ImgPath(IMG_PATH_TYPE.RARITY), this.ItemInfo.Item_Data.rarity_id ) );


		// The lock icons are set from the item's stored lock state before any server round trip.
		this.UdpateItemLockState();
		
		Skill_Info	SkillInfo		= Util.Get_Skill_Info(this.ItemInfo.Item_Data.skill_id , 1 );
		
		// A skill id of 0 or a failed lookup clears the skill slot and shows the empty-skill text;
		// otherwise a skill icon is created in the slot, taking level 1 data.
		if( null == SkillInfo || this.ItemInfo.Item_Data.skill_id == 0 )
		{	   
			Util.RemoveChildren( Item_Skill_Slot );
			Item_Skill_Name.text				= Util.Dial_Locale( LOCALE_INDEX.empty_skill );
			Item_Skill_Info.text				= string.Empty;
		}
		else
		{
			Item_Skill.Create_Item( SkillInfo , Item_Skill_Slot , Vector3.zero , Vector3.one );
			Item_Skill_Name.text				= SkillInfo.Skill_Name;
			Item_Skill_Info.text				= SkillInfo.Skill_Infomation;
		}

		Item_Type.text				= LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.equip_type_name_locale , this.ItemInfo.Item_Data.equip_type );

		Item_Max_Level.text			= this.ItemInfo.Item_Data.max_level.ToString();
		
	}
	
	// 잠김 해제후 현재 모습 갱신
	private void UdpateItemLockState()
	{
		bool tLockState = true;
		
		if( null == _Object_Lock || null == _Object_Unlock )	return;
			
		// Exactly one icon is active: Lock when the item is locked, Unlock when it is not.
		_Object_Lock.SetActive( tLockState == this.ItemInfo.Lock );
		_Object_Unlock.SetActive( false == this.ItemInfo.Lock );
	}



}
