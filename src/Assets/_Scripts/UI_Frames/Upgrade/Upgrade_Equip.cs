/*
 * Runs the equipment upgrade screen, where the player drags one equipment item into the target
 * zone and others into material slots, then spends coins to feed the materials into the target.
 * The drop callbacks keep Regist_Equip and Regist_Material in step with the item list's status
 * labels, and each change calls Update_Info to recompute the exp and coin totals. Open must load
 * the material tables and the ten empty slots before anything reads them. After the user confirms,
 * a request goes to the server, and its reply plays an effect, levels the target up and removes
 * the consumed materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using SimpleJSON;
using UnityEngine.UI;

public class Upgrade_Equip : BaseUIFrame
{
	[SerializeField]
	private Text Equip_MaxCount;

	public DropZone Upgrade_Drop;
	public List<DropZone> Material_Slot;
	public Drag_Module Item_Drag;
	public Drag_Module Material_Drag;

	public Text Cur_Level;
	public Text Next_Level;

	public Image Exp_Bar;
	public Text Text_Exp;
	
	/// <summary>
	/// Unique id of the upgrade target; 0 means no target is registered.
	/// </summary>
	private ulong Regist_Equip;

	[SerializeField]
	private Character_Sort Item_Sort;

	/// <summary>
	/// Per-rarity lookup tables built by SetMaterialinfo; index 0 is a padding zero, so the first
	/// config entry sits at index 1.
	/// </summary>
	private List<int> material_exp = new List<int>();
	private List<int> material_coin = new List<int>();

	/// <summary>
	/// Material unique ids by slot index; 0 marks an empty slot, and the list has ten entries once
	/// Set_Regist_Slot has run.
	/// </summary>
	private List<ulong> Regist_Material = new List<ulong>();
	private Dictionary<ulong,Item_Equip> All_item_list = new Dictionary<ulong, Item_Equip>();
	
	/// <summary>
	/// Set while the upgrade effect coroutine runs so the close button is ignored until it
	/// finishes.
	/// </summary>
	private bool Upgrade_Effect;

	private int Regist_Add_Exp;
	private int Regist_Coin;

	public override void Open(object param)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		
		base.Open (param);
		// These calls must come before Update_Info, which indexes the material tables and iterates
		// the slot list.
		SetMaterialinfo();
		Set_CallBack();
		Set_Regist_Slot();
		Item_Sort.Set_Option(Character_Sort.ListType.Item, Create_Item_Listt);
		Update_Info();
	}
	
	private void SetMaterialinfo()
	{
		JSONNode parseData = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP);

		material_exp.Clear();
		material_coin.Clear();

		int count = parseData.Count;
		// Both config fields are comma-separated integers read pairwise, so the loop below runs to
		// the coin list's length and needs exp_str to be at least as long.
		string[] exp_str = parseData["material_exp"].Value.Split(',');
		string[] coin_str = ((string)parseData["material_coin"]).Split(',');
		// Pads index 0 so that a rarity id can index the tables directly, e.g. "10,20,30" makes
		// material_exp[1] equal 10.
		material_exp.Add(0);
		material_coin.Add(0);

		for(int i=0; i<coin_str.Length; ++i)
		{
			material_exp.Add(System.Convert.ToInt32(exp_str[i]));
			material_coin.Add(System.Convert.ToInt32(coin_str[i]));
		}
	}

	public override void Close ()
	{
		base.Close ();
		// Clears the registrations so the next Open starts with an empty target and empty slots.
		Reset_Data();
	}

	private void Reset_Data()
	{	
		Regist_Equip = 0;
		
		Upgrade_Drop.Clear();
		
		for(int i=0;i<Material_Slot.Count;++i)
		{
			Material_Slot[i].Clear();
		}
		
		Regist_Material.Clear();
		All_item_list.Clear();
		Item_Drag.Clear();
	}
	
	public void Btn_Reset()
	{
		for(int i=0;i<Regist_Material.Count;++i)
		{
			if(Regist_Material[i] != 0)
			{
				// Restores the item's normal label in the list before its registration is dropped.
				Check_Equip_Status(Regist_Material[i]);
			}
			Regist_Material[i] = 0;
		}
		if(Regist_Equip != 0)
		{
			Check_Equip_Status(Regist_Equip);
		}
		Regist_Equip = 0;
		
		Upgrade_Drop.Clear();
		for(int i=0;i<Material_Slot.Count;++i)
		{
			Material_Slot[i].Clear();
		}

		Update_Info();
	}

    private void Set_CallBack()
    {
        Upgrade_Drop.In_drop_callback = Target_In_Drop;
        Upgrade_Drop.Out_drop_callback = Target_Out_Drop;

        for (int i = 0; i < Material_Slot.Count; ++i)
        {
            Material_Slot[i].In_drop_callback = Material_In_Drop;
            Material_Slot[i].Out_drop_callback = Material_Out_Drop;
        }
    }

	private void Set_Regist_Slot()
	{
		Regist_Material.Clear();
		for(int i=0; i<10; ++i)
		{
			Regist_Material.Add(0);
		}
	}
	
	/// <summary>
	/// Used by Item_Sort as its list-building callback; it rebuilds every entry, so the target and
	/// material markers are applied again afterwards.
	/// </summary>
	private void Create_Item_Listt()
	{
		Item_Drag.Clear();
		All_item_list.Clear();
		
		List<ItemInfo> item_list = Item_Sort.Get_item_List();
		All_item_list = UserDataManager.ItemInfos.Get_Item_Dic(Item_Drag.transform,item_list);
		Item_Drag.Initialize ();
		
		All_Party_List_Refresh();
		if(Regist_Equip != 0)
		{
			// Indexes the new dictionary directly, so a registered id must still be among the
			// sorted items.
			All_item_list[Regist_Equip].Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade),true,false);
		}
		
		for(int i=0;i<Regist_Material.Count;++i)
		{
			if(Regist_Material[i] != 0)
			{
				All_item_list[Regist_Material[i]].Enable(Util.Dial_Locale(LOCALE_INDEX.upgrade_material),true,false);
			}
		}
		
		View_InvenCount();
	}

	private void All_Party_List_Refresh()
	{
		foreach(KeyValuePair<ulong,Item_Equip> idx in All_item_list)
		{
			Check_Equip_Status(idx.Key);
		}
	}
	
	/// <summary>
	/// Status precedence: an item in use wins over max level, and any other item gets an empty
	/// label.
	/// </summary>
	private void Check_Equip_Status(ulong uid)
	{
		if(All_item_list[uid].Check_Use())
		{
			All_item_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.object_using),false,true);
		}
		else if(All_item_list[uid].Check_Max_Level())
		{
			All_item_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.max_level),false,true);
		}
		else
		{
			All_item_list[uid].Enable(string.Empty,false,true);
		}
	}
	
	private void Target_In_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		ulong uid = ((Item_Equip)dropobject).Get_Uid();
		// The dragged copy is always destroyed; a fresh view is created under whichever zone ends
		// up holding the item.
		GameObject.DestroyObject(dropobject.gameObject);

		ItemInfo info = UserDataManager.ItemInfos.GetData(uid);
		// Max-level items cannot be upgraded, so the drop is ignored and, with its copy destroyed,
		// nothing appears in the zone.
		if(info.Check_Max_Level())
		{
			return;
		}
		
		// An item that is already a material is recreated back in its own slot rather than
		// becoming the target.
		if(Regist_Material.Contains(uid))
		{
			int idx = Regist_Material.IndexOf(uid);
			Item_Equip.Create_Item(uid, Material_Slot[idx].transform, Vector3.zero, Vector3.one);
			return;
		}
		
		// Replacing a different target first returns the old one to its normal status and clears
		// the zone.
		if(Regist_Equip != 0 && Regist_Equip != uid)
		{
			Check_Equip_Status(Regist_Equip);
			Upgrade_Drop.Clear();
		}
		
		Item_Equip.Create_Item(uid, Upgrade_Drop.transform, Vector3.zero, Vector3.one);
		
		Regist_Equip = uid;
		All_item_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade),true,false);
		
		Update_Info();
	}
	
	private void Target_Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		ulong uid = ((Item_Equip)dropobject).Get_Uid();
		GameObject.DestroyObject(dropobject.gameObject);
		
		Upgrade_Drop.Clear();
		Check_Equip_Status(uid);
		Regist_Equip = 0;
		
		Update_Info();
	}
	
	private void Material_In_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		// The slot index is the third underscore-separated token of the drop zone's name; a name
		// such as A_B_3 gives slot 3.
		int idx = System.Convert.ToInt32(dropzone.name.Split('_')[2]);
		ulong uid = ((Item_Equip)dropobject).Get_Uid();
		GameObject.DestroyObject(dropobject.gameObject);
		
		// Dropping the current target onto a slot just recreates it in the target zone.
		if(Regist_Equip == uid)
		{
			Item_Equip.Create_Item(uid, Upgrade_Drop.transform, Vector3.zero, Vector3.one);
			Regist_Equip = uid;
			return;
		}
		
		ItemInfo info = UserDataManager.ItemInfos.GetData(uid);
		// Locked items are refused with a notice popup and are not registered.
		if(info.Lock)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_confirm",
			                            Util.Dial_Locale(LOCALE_INDEX.equip_upgrade),
			                            Util.Dial_Locale(LOCALE_INDEX.lock_equip_msg),
			                            OnClickConfirm
			                            );
			return;
		}
		
		// Moving a material between slots: its old slot is emptied, and an item already in the new
		// slot is swapped into the old one.
		if(Regist_Material.Contains(uid))
		{
			int regist_slot = Regist_Material.IndexOf(uid);
			Regist_Material[regist_slot] = 0;
			
			if(Regist_Material[idx] != 0)
			{
				Material_Slot[idx].Clear();
				Regist_Material[regist_slot] = Regist_Material[idx];
				Item_Equip.Create_Item(Regist_Material[idx],Material_Slot[regist_slot].transform, Vector3.zero, Vector3.one);
			}
		}
		else if(Regist_Material[idx] != 0)
		{
			Material_Slot[idx].Clear();
			Check_Equip_Status(Regist_Material[idx]);
			Regist_Material[idx] =0;
		}
		
		Regist_Material[idx] = uid;
		Item_Equip item = Item_Equip.Create_Item(uid,Material_Slot[idx].transform, Vector3.zero, Vector3.one);
		// The slot copy is created with SetValue(false), unlike the copies made elsewhere.
		item.SetValue(false);

		All_item_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.upgrade_material),true,false);
		Update_Info();
	}
	
	private void Material_Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		int idx = System.Convert.ToInt32(dropzone.name.Split('_')[2]);
		ulong uid = ((Item_Equip)dropobject).Get_Uid();
		GameObject.DestroyObject(dropobject.gameObject);
		
		Check_Equip_Status(uid);
		Regist_Material[idx] = 0;
		
		Update_Info();
	}


	private void OnClickConfirm(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
	}

	/// <summary>
	/// Recomputes the exp and coin totals from the registered materials, then previews the target's
	/// resulting level and exp bar.
	/// </summary>
	private void Update_Info()
	{
		Regist_Add_Exp = 0;
		Regist_Coin = 0;

		for(int i = 0;i<Regist_Material.Count;++i)
		{
			if(Regist_Material[i] == 0)
			{
				continue;
			}

			ItemInfo idx = UserDataManager.ItemInfos.GetData(Regist_Material[i]);
			int rarity = idx.Item_Data.rarity_id;
			int equip_type = idx.Item_Data.equip_type;

			// Items whose equip_type is not 1 use the entry at index 6 of both tables, whatever
			// their rarity.
			if(equip_type != 1)
			{
				rarity = 6;
			}

			// Each material gives half its table value times its level, e.g. a table value of 100
			// at level 4 adds 200.
			float exp = material_exp[rarity] * idx.Level.Value / 2;

			Regist_Add_Exp += (int)exp;
			Regist_Coin += material_coin[rarity];
		}

		if(Regist_Equip != 0)
		{
			ItemInfo info = UserDataManager.ItemInfos.GetData(Regist_Equip);
			int cur_exp = info.Exp.Value;
			int next_exp = info.Next_Exp;
			// The projected level comes from the exp table using the target's rarity and its
			// current exp plus the materials' exp.
			int next_level = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Level(info.Item_Data.rarity_id, Regist_Add_Exp + cur_exp );
			// Past the item's max level the preview is capped and the text shows MAX instead of
			// the exp numbers.
			if(info.Item_Data.max_level < next_level)
			{
				next_level = info.Item_Data.max_level;
				Text_Exp.text = "MAX";
			}
			else
			{
				Text_Exp.text = string.Format("{0} / {1}",Regist_Add_Exp + cur_exp,next_exp);
			}

			float target_exp = (Regist_Add_Exp + cur_exp);
			float exp_ratio = 0;
			// Ratio example: 150 projected exp against 200 needed fills 0.75 of the bar; anything
			// above 1 is clamped to a full bar.
			if(target_exp != 0)
			{
				exp_ratio = target_exp/next_exp;
			}

			exp_ratio = exp_ratio > 1 ? 1 : exp_ratio;
			Exp_Bar.fillAmount = exp_ratio;
			Cur_Level.text = info.Level.Value.ToString();
			Next_Level.text = next_level.ToString();
		}
		else
		{
			Exp_Bar.fillAmount = 0;
			Text_Exp.text = "0 / 0";
			Cur_Level.text = "0";
			Next_Level.text = "0";
		}
	}

	public void Btn_Upgrade()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		
		if(Regist_Equip == 0)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.equip_upgrade),Util.Dial_Locale(LOCALE_INDEX.no_regist_item));
			return;
		}
		
		// At least one filled slot is needed; Popup_CallBack relies on this when it strips the
		// leading comma.
		bool regist_material = false;
		for(int i=0; i<Regist_Material.Count;++i)
		{
			if(Regist_Material[i] != 0)
			{
				regist_material = true;
				break;
			}
		}
		
		if(!regist_material)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.equip_upgrade),Util.Dial_Locale(LOCALE_INDEX.no_regist_material));
			return;
		}

		// The confirm text is formatted with the coin cost that Update_Info last computed.
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.equip_upgrade),
		                                  string.Format(Util.Dial_Locale(LOCALE_INDEX.start_upgrade),Regist_Coin),
		                                  Popup_CallBack
		                                  );
	}

	public void Popup_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

		if(!System.Convert.ToBoolean(obj))
		{
			return;
		}
		
		// Stops when the coin check on Regist_Coin fails, before any request is built.
		if(!Util.Cost_Check(COST_TYPE.COIN, Regist_Coin))
		{
			return;
		}

		string regist_key = string.Empty;
		string regist_code = string.Empty;
		string rarity_id = string.Empty;

		// Builds parallel comma-separated lists of uid, item id and rarity for the filled slots,
		// in slot order.
		for(int i=0; i<Regist_Material.Count; ++i)
		{
			if(Regist_Material[i] != 0)
			{
				ItemInfo material = UserDataManager.ItemInfos.GetData(Regist_Material[i]);
				regist_key += string.Format(",{0}",material.UId);
				regist_code += string.Format(",{0}", material.ItemId);
				rarity_id += string.Format(",{0}",material.Item_Data.rarity_id);
			}
		}

		// Drops the leading comma, e.g. ",11,12" becomes "11,12".
		regist_key = regist_key.Substring(1);
		regist_code = regist_code.Substring(1);
		rarity_id = rarity_id.Substring(1);

		ItemInfo target_item = UserDataManager.ItemInfos.GetData(Regist_Equip);
		
		QPacket packet = new QPacket("upgradeEquipmentPage",PACKET_TYPE.POST);
		
		packet.Params.Add("equip_code_id",target_item.ItemId.ToString());
		packet.Params.Add("equip_idx",target_item.UId.ToString());
		packet.Params.Add("equip_idx_attribute",rarity_id);
		packet.Params.Add("equip_key_list",regist_key);
		packet.Params.Add("equip_code_id_list",regist_code);
		
		SingletoneMonobehaviour<TestServer>.Instance.Send
			(packet, Upgrade_CallBack, false);
	}

	public void Upgrade_CallBack(object[] obj)
	{
		// Started by name so the coroutine can run with the server reply as its argument.
		StartCoroutine("Start_Upgrade_Effect",obj);
	}

	private IEnumerator Start_Upgrade_Effect(object[] obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_upgrade_equip);
		
		Upgrade_Effect = true;

		bool effectcheck = false;
		GameObject effect = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_ui_equip_upgrade", 8, Vector3.zero,() =>
		{effectcheck = true;});
		
		// Waits until the effect's completion callback sets the flag.
		while(effectcheck == false)
		{
			yield return new WaitForEndOfFrame();
		}
		effectcheck = false;
		ItemInfo item = UserDataManager.ItemInfos.GetData(Regist_Equip);
		// The first two reply values are passed to Set_Level for the target.
		item.Set_Level(System.Convert.ToInt32(obj[0]), System.Convert.ToInt32(obj[1]));
		All_item_list[Regist_Equip].Set_Data(new object[] { item });

		for(int i = 0; i<Regist_Material.Count; ++i)
		{
			if(Regist_Material[i] == 0)
			{
				continue;
			}
			
			// Consumed materials are removed from the user's items, and their list views are
			// destroyed.
			UserDataManager.ItemInfos.Remove(Regist_Material[i]);
			GameObject.DestroyObject(All_item_list[Regist_Material[i]].gameObject);

			Material_Slot[i].Clear();
			Regist_Material[i] =0;
		}

		// The target stays in the list, so its status label is recomputed before its registration
		// is cleared.
		Check_Equip_Status(Regist_Equip);
		Regist_Equip = 0;
		Upgrade_Drop.Clear();

		
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.equip_upgrade), Util.Dial_Locale(LOCALE_INDEX.success_upgrade));
		
		Update_Info();
		
		SingletoneMonobehaviour<EffectManager>.Instance.DeactiveAllEffect();
		
		Upgrade_Effect = false;
	}
	
	public void Btn_Excend_Inven()
	{	
		if(Util.Check_Max_Extend_Inven())
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty,Util.Dial_Locale(LOCALE_INDEX.max_extend));
			return;
		}
		
		// Both values come from the equipment config as strings and are shown in the extend
		// confirmation.
		int expand_golden_ball = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_golden_ball"]);
		int expand_open_count = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_open_count"]);
		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.extend_inven),expand_golden_ball,expand_open_count), Extend_Inven_CallBack);
	}
	
	private void Extend_Inven_CallBack(int popupid,object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		
		if((bool)obj)
		{
			Util.Extend_Inven(Excend_Inven_CallBack);
		}
	}
	
	private void Excend_Inven_CallBack(object[] obj)
	{
		View_InvenCount();
	}
	
	private void View_InvenCount()
	{
		// The count is white while the item total is below the cap and red once it reaches the
		// cap.
		Equip_MaxCount.text = string.Format("<color=#{0}>{1}/{2}</color>",All_item_list.Count<UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP]?"ffffff":"ff0000",All_item_list.Count,UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP]);
	}

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		
		if(Upgrade_Effect == false)
		{
			GameSceneController.Instance.CloseUi(this);
		}
	}	

	protected override void OnEnable()
	{
		base.OnEnable();
		// Subscribing on enable and removing on disable keeps the back button bound only while the
		// screen is active.
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;		
	}
}
