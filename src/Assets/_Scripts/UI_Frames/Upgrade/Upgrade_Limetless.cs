/*
 * Runs the limit-break screen for party characters: all monsters are listed, and one dropped into
 * the drop zone becomes the target. The drop reads the target's synthesis data for the coin price
 * and up to three required materials, storing each material's owned and required counts in
 * Regist_Material and showing them in the first three slots. The start button checks the target,
 * the materials and the coins before asking for confirmation, and the server reply updates the
 * monster's limit and rebuilds the list.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;

public class Upgrade_Limetless : BaseUIFrame
{
	[SerializeField]
	private Text cur_limite;

	[SerializeField]
	private Text next_limite;

	public DropZone Upgrade_Drop;
	
	public Drag_Module Party_Drag;
	public List<GameObject> Material_Slot;
	public Text Ball_Name;

	/// <summary>
	/// The dropped party item itself, moved under the drop zone; null when no target is set.
	/// </summary>
	private Item_Character Regist_Character;

	private int Limetless_coin;

	/// <summary>
	/// Material id mapped to {owned count, required count}, filled when a target is dropped.
	/// </summary>
	private Dictionary<int,int[]> Regist_Material = new Dictionary<int, int[]>();
	private Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();

	public override void Open(object param)
	{
		base.Open (param);
		Set_CallBack();
		Create_Party_List();
	}
	
	public override void Close()
	{
		base.Close ();
		Reset_Data();
	}

	public void OnClickCloseButton()
	{
		GameSceneController.Instance.CloseUi(this);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	/// <summary>
	/// Replacing a target restores the old one's status and destroys its view before the new object
	/// is moved in.
	/// </summary>
	private void In_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		if(Regist_Character != null)
		{
			Character_Status(Regist_Character);
			GameObject.DestroyObject(Regist_Character.gameObject);
			Regist_Character = null;
		}
		
		Util.LinkTransform(Upgrade_Drop.transform, dropobject.transform);
		// The object is moved rather than copied, and it sits 26 units up inside the zone.
		dropobject.transform.localPosition = new Vector3(0,26,0);
		Regist_Character = (Item_Character)dropobject;
		Regist_Character.Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade), true, false);

		Ball_Name.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, Regist_Character.Get_ID());

		Limetless_coin = 0;
		Regist_Material.Clear();

		static_synthesis_item data = ((MonsterInfo)Regist_Character.Get_Data()[0]).synthesis_Data;
		Limetless_coin = data.coin_price;

		MonsterInfo monsterInfo = (MonsterInfo)Regist_Character.Get_Data()[0];
		int idx = monsterInfo.limit_breakthrough.Value;
		cur_limite.text = string.Format("+{0}",idx);
		int nextidx = idx+1;
		// If the limit after the next break would reach the ball's max_limit, the label shows Max;
		// e.g. limit 2 with max_limit 3 gives +2 and Max.
		next_limite.text = nextidx >= monsterInfo.Ball_Data.max_limit ? "Max" : string.Format("+{0}",nextidx);

		List<TypeIdCount> material_list = data.Get_Synthesis_List();

		// Only the first three slots are filled, and a material list shorter than three leaves the
		// remaining slots empty.
		for(int i=0; i<3; ++i)
		{
			if(Material_Slot[i].transform.childCount == 1)
			{
				// DestroyImmediate removes the old child at once, so the slot holds only the new
				// item.
				GameObject.DestroyImmediate(Material_Slot[i].transform.GetChild(0).gameObject);
			}

			if(i < material_list.Count)
			{
				MyMaterial victim = UserDataManager.MaterialInfos.GetData(material_list[i].Id);
				// A material the user does not own counts as 0 owned.
				int victim_count = victim == null ? 0 : victim.Victim_Count.Value;
				Regist_Material.Add(material_list[i].Id,new int[2] {victim_count, material_list[i].Count});

				string color = string.Empty;

				// Red when more are required than owned, green otherwise, e.g. 2 owned of 5 shows
				// a red 2 followed by /5.
				if(material_list[i].Count > victim_count)
				{
					color = "<color=#ff0000>{0}</color>/{1}";
				}
				else
				{
					color = "<color=#00ff00>{0}</color>/{1}";
				}

				color = string.Format(color, victim_count, material_list[i].Count);
				Item_Material.Create_Item(material_list[i].Id, color, Material_Slot[i].transform, Vector3.zero,new Vector3(0.7f,0.7f,1),true);
			}
		}
	}

	/// <summary>
	/// Destroys the target view and slot children and clears the lists; Limitless_CallBack runs it
	/// before rebuilding the list.
	/// </summary>
	private void Reset_Data()
	{
		if(Regist_Character != null)
		{
			GameObject.DestroyObject(Regist_Character.gameObject);
		}
		Regist_Character = null;

		for(int i=0; i<Material_Slot.Count; ++i)
		{
			if(Material_Slot[i].transform.childCount != 0)
			{
				GameObject.DestroyObject(Material_Slot[i].transform.GetChild(0).gameObject);
			}
		}

		Regist_Material.Clear();
		Party_Drag.Clear();
		All_party_list.Clear();
	}

    private void Set_CallBack()
    {
        Upgrade_Drop.In_drop_callback = In_Drop;
    }

	private void Create_Party_List()
	{
		cur_limite.text = string.Empty;
		next_limite.text = string.Empty;
		List<MonsterInfo> list = new List<MonsterInfo>();
		
		for(int i=0; i<UserDataManager.MonsterInfos.List.Count; ++i)
		{
			list.Add(UserDataManager.MonsterInfos.List[i]);
		}
		
		All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Party_Drag.transform, list);
		Party_Drag.Initialize ();
		
		All_Party_List_Refresh();
	}
	
	private void All_Party_List_Refresh()
	{
		foreach(KeyValuePair<ulong,Item_Character> idx in All_party_list)
		{
			Character_Status(idx.Value);
		}
	}
	
	/// <summary>
	/// Characters below max level get one label, those at their max limit another, and only the
	/// rest get an empty label.
	/// </summary>
	private void Character_Status(Item_Character info)
	{
		if(!info.Check_Max_Level())
		{
			info.Enable(Util.Dial_Locale(LOCALE_INDEX.lick_level),true,false);
		}
		else if(info.Check_Max_Limit())
		{
			info.Enable(Util.Dial_Locale(LOCALE_INDEX.max),true,false);
		}
		else
		{
			info.Enable(string.Empty,false,true);
		}
		
	}
	
	public void Btn_Start_Limitless()
	{
		if(Regist_Character == null)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limitless),Util.Dial_Locale(LOCALE_INDEX.no_regist_char),OnClickConfirm);
			return;
		}

		// Stops at the first material with fewer owned than required and names it in the popup.
		foreach(KeyValuePair<int,int[]> idx in Regist_Material)
		{
			for(int i=0; i<idx.Value.Length;++i)
			{
				if(idx.Value[0] < idx.Value[1])
				{
					SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limitless),
					                                        string.Format(Util.Dial_Locale(LOCALE_INDEX.lick_msg),
					              							Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.materials_name_locale,idx.Key)),OnClickConfirm);
					return;
				}
			}
		}

		// With too few coins, the user is offered the shop instead of the confirmation.
		if(Limetless_coin > UserDataManager.Coin.Value)
		{
			
			SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.limitless),
			                                     string.Format(Util.Dial_Locale(LOCALE_INDEX.lick_msg),
			                               					   Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.cost_type_locale, 3)),
			                                     Start_Limitless_Go_Shop);
			return;
		}

		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.limitless), string.Format(Util.Dial_Locale(LOCALE_INDEX.start_limitless), Limetless_coin), Start_Limitless_Result);
	}

	private void Start_Limitless_Result(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

		if(!System.Convert.ToBoolean(value))
		{
			return;
		}
		
		QPacket packet = new QPacket("ballSynthesisPage",PACKET_TYPE.POST);
		packet.Params.Add("ball_id",Regist_Character.Get_ID().ToString());
		packet.Params.Add ("synthesis_type","1");
		// Sends the target's ID with synthesis_type "1"; Limitless_CallBack handles the reply.
		SingletoneMonobehaviour<TestServer>.Instance.Send(packet,Limitless_CallBack,false);
	}

	public void Limitless_CallBack(object[] obj)
	{
		// The first reply element is the parsed response; its retBall_bCount becomes the monster's
		// new limit.
		ballSynthesisPage packet = (ballSynthesisPage) obj[0];

		MonsterInfo monster = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());
		monster.Set_Limite(packet.retBall_bCount);

		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limitless), Util.Dial_Locale(LOCALE_INDEX.success_limite));
		
		// Rebuilding the list refreshes every character's status after the change.
		Reset_Data();
		Create_Party_List();
	}

	private void Start_Limitless_Go_Shop(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
		
		if((bool)value)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenUi("UIs/Shop/prefab_ui_shop");
		}
	}

	private void OnClickConfirm(int popupId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
	}
}
