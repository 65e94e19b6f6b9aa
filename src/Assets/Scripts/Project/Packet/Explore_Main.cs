/*
 * Runs a two-page setup screen for starting an adventure. Page 0 lets the player drag characters
 * into deck slots, and page 1 shows the adventure's name, thumbnail, per-level coin prices and
 * rewards, then sends the start request. Open finds the master row from the absolute value of
 * adventure_id, wires the slot drop callbacks, sets the sort option with Create_Character_List as
 * its callback, loads the level data and shows page 0. The drop handlers keep Ball_Deck and
 * Result_Deck in step. Result_Deck's uids decide whether Next is shown and which uids the start
 * packet carries. Close clears the decks and level data so the next Open starts from an empty
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Explore_Main : BaseUIFrame
{
	/// <summary>
	/// Set from the Open parameter. A negative adventure_id hides the level panel and blanks the
	/// adventure name on both pages.
	/// </summary>
	RAdventure MyadventureInfo = null;
	/// <summary>
	/// Looked up by the absolute value of the adventure id, so ids 7 and -7 resolve to the same
	/// master row.
	/// </summary>
	static_adventure_item Current_Explore = null;

	public GameObject pnl_set_party;
	public GameObject pnl_set_level;
	


	[SerializeField]
	UnityEngine.UI.Text Lb_AdventureName_1;
	[SerializeField]
	Item_Party_Deck Ball_Deck;
	public Drag_Module party_list;
	[SerializeField]
	Character_Sort Party_Sort;
	[SerializeField] GameObject Btn_Next;



	[SerializeField] UnityEngine.UI.Text Lb_AdventureName_2;
	[SerializeField] UnityEngine.UI.Image Img_Thumbnail;
	[SerializeField] GameObject Level_Parent;
	[SerializeField] Transform Reward_List;
	[SerializeField] List<UnityEngine.UI.Text> Level_Prices;
	[SerializeField] Item_Party_Deck Result_Deck;
	/// <summary>
	/// Maps each character uid to the list item built by Create_Character_List. The drop handlers
	/// and the label loops index it directly, so a registered uid that is missing from the list
	/// throws KeyNotFoundException.
	/// </summary>
	Dictionary<UInt64, Item_Character> All_party_list = new Dictionary<UInt64, Item_Character>();
	/// <summary>
	/// One row per difficulty level, where level n is at index n - 1. It is filled in default_id
	/// order by Set_Explore_Coin and emptied by Reset_Data, so reopening does not append
	/// duplicates.
	/// </summary>
	List<static_adventure_info_item> Adventure_SubData = new List<static_adventure_info_item>();
	/// <summary>
	/// The difficulty sent by Btn_Start. Set_Explore_Coin zeroes it and then selects level 1.
	/// </summary>
	int Select_Level;


	public void OnClickCloseButton()
	{
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);

		// On page 0 the back action closes the whole UI; on any other page it steps back one page.
		if (currentpage == 0)
		{
			GameSceneController.Instance.CloseUi(this);
		}
		else
		{
			Set_Page(false);
		}
	}
	/// <summary>
	/// -1 means not opened. The Set_Page(true) call in Open raises it to 0.
	/// </summary>
	public int currentpage = -1;


	public override void Open(object param)
	{
		base.Open(param);
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_window_slide);

		MyadventureInfo = (RAdventure)param;
		if (MyadventureInfo.adventure_id >= 0)
		{
			Current_Explore = Singletone<DataTableManager>.Instance.adventure_master_DataTable.GetData(MyadventureInfo.adventure_id);
		}
		else
		{
			Current_Explore = Singletone<DataTableManager>.Instance.adventure_master_DataTable.GetData(MyadventureInfo.adventure_id * -1);
		}

		// Wires the drop callbacks for every deck slot so drags can register characters.
		Set_CallBack();

		Party_Sort.Set_Option(Character_Sort.ListType.Character, Create_Character_List);

		// Appends to Adventure_SubData, which depends on the previous Close having cleared it.
		Set_Explore_Coin();
		Set_Page(true);
	}



	public override void Close()
	{
		base.Close();
		Reset_Data();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// While the frame is enabled, the device back button goes through the same path as the
		// close button.
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}
	void Reset_Data()
	{
		// Back to -1 so that the next Open's Set_Page(true) lands on page 0 again.
		currentpage = -1;

		party_list.Clear();

		Ball_Deck.Clear();
		Result_Deck.Clear();
		Adventure_SubData.Clear();
	}




	public void Set_Page(bool move)
	{
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		if (move)
		{
			// There is no bounds check. Only page 0 or 1 shows a panel; any other value hides
			// both.
			currentpage++;
		}
		else
		{
			currentpage--;
		}

		pnl_set_party.SetActive(currentpage == 0);
		pnl_set_level.SetActive(currentpage == 1);
	}



	void Create_Character_List()
	{
		if (MyadventureInfo.adventure_id >= 0)
		{
			Lb_AdventureName_1.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.adventure_locale, Current_Explore.adventure_id);
		}
		else
		{
			Lb_AdventureName_1.text = string.Empty;
		}

		party_list.Clear();
		All_party_list.Clear();
		List<MonsterInfo> part_lsit = Party_Sort.Get_Character_List();
		// Rebuilds the uid-to-item map from the current sort result, parented under party_list.
		All_party_list = UserDataManager.MonsterInfos.Get_Party_List(party_list.transform, part_lsit);
		party_list.Initialize();


		// Characters already in a deck slot get the adventure label; uid 0 marks an empty slot and
		// is skipped.
		List<UInt64> regist_list = Ball_Deck.Get_Regist_Uids();

		for (int i = 0; i < regist_list.Count; i++)
		{
			if (regist_list[i] != 0)
			{
				All_party_list[regist_list[i]].Enable(Util.Dial_Locale(LOCALE_INDEX.adventure), true);
			}
		}


		// Characters used in any party get the party-use label. This runs after the deck loop, so
		// a character in both gets the party-use label last.
		regist_list = UserDataManager.PartyData.GetAllPartyUids();
		for (int i = 0; i < regist_list.Count; i++)
		{
			if (regist_list[i] != 0)
			{
				All_party_list[regist_list[i]].Enable(Util.Dial_Locale(LOCALE_INDEX.party_use), true);
			}
		}
		Set_View_Button();
	}

	public void In_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		// The slot index comes from the third underscore-separated token of the drop zone's name,
		// which is one-based. For example, "slot_ball_2" gives index 1. A name with fewer than
		// three tokens throws.
		int regist_type = int.Parse(dropzone.name.Split('_')[2]) - 1;

		UInt64 select_uid = ((Item_Character)dropobject).Get_Uid();

		// In_Regist returns the uid that was in this slot before, or 0 if the slot was empty.
		UInt64 prev_uid = Ball_Deck.In_Regist(regist_type, select_uid);

		// Result_Deck mirrors Ball_Deck so that the level page and Btn_Start see the same party.
		Result_Deck.In_Regist(regist_type, select_uid);

		if (prev_uid != 0)
		{
			// The replaced character's label is cleared so it shows as available again.
			All_party_list[prev_uid].Enable(string.Empty, false, true);
		}

		if (select_uid != 0)
		{
			All_party_list[select_uid].Enable(Util.Dial_Locale(LOCALE_INDEX.adventure), true);
		}

		// The dragged item object is destroyed once its uid has been registered.
		DestroyObject(dropobject.gameObject);
		Set_View_Button();
	}

	void Set_View_Button()
	{
		List<ulong> Uids = Result_Deck.Get_Regist_Uids();

		// Next is shown only when at least one slot holds a nonzero uid.
		Btn_Next.SetActive(Uids.Exists(x => x != 0));
	}

	public void Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
	{
		int regist_type = int.Parse(dropzone.name.Split('_')[2]) - 1;

		// Dropping out of a slot registers uid 0 in that slot, which releases its previous
		// occupant.
		UInt64 select_uid = 0;

		UInt64 prev_uid = Ball_Deck.In_Regist(regist_type, select_uid);
		Result_Deck.In_Regist(regist_type, select_uid);

		if (prev_uid != 0)
		{
			All_party_list[prev_uid].Enable(string.Empty, false, true);
		}

		if (select_uid != 0)
		{
			All_party_list[select_uid].Enable(Util.Dial_Locale(LOCALE_INDEX.adventure), true);
		}

		DestroyObject(dropobject.gameObject);
		Set_View_Button();
	}

	void Set_CallBack()
	{
		List<DropZone> drozone_list = Ball_Deck.Get_Slots();
		for (int i = 0; i < drozone_list.Count; i++)
		{
			drozone_list[i].In_drop_callback = In_Drop;
			drozone_list[i].Out_drop_callback = Out_Drop;
		}
	}


	void Set_Explore_Coin()
	{
		// Zeroed first so that the Btn_Select_Level(1) call below is not ignored by the equality
		// check.
		Select_Level = 0;
		if (MyadventureInfo.adventure_id >= 0)
		{
			Level_Parent.SetActive(true);

			Lb_AdventureName_2.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.adventure_locale, Current_Explore.adventure_id);
			Img_Thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ADVENTURE), Current_Explore.adventure_thumbnail));

			// Level_Prices is indexed in step with default_id, so it needs at least as many labels
			// as there are level ids.
			for (int i = 0; i < Current_Explore.default_id.Count; i++)
			{
				Adventure_SubData.Add(Singletone<DataTableManager>.Instance.adventure_table_DataTable.GetData(Current_Explore.default_id[i]));
				Level_Prices[i].text = Adventure_SubData[i].coin.ToString();
			}
		}
		else
		{
			Level_Parent.SetActive(false);
			Lb_AdventureName_2.text = string.Empty;
			Img_Thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ADVENTURE), Current_Explore.adventure_thumbnail));
		}

		// Selects level 1 as the default difficulty.
		Btn_Select_Level(1);
	}


	/// <summary>
	/// Clears the reward list, then shows the rewards of Adventure_SubData[level - 1]. The list
	/// stays empty for a level below 1 or beyond the loaded count; with 3 levels loaded, level 4
	/// gives Count 3 &lt;= 3 and returns.
	/// </summary>
	void Set_Reward(int level)
	{

		Util.RemoveChildren(Reward_List);

		if (level < 1)
		{
			return;
		}

		if (Adventure_SubData.Count <= level -1)
		{
			return;
		}

		

		List<TypeIdCount> reward_list = Adventure_SubData[level - 1].GetReward();
		for (int i = 0; i < reward_list.Count; i++)
		{
			Item_Use_Item.Create_Item(reward_list[i], Reward_List, Vector3.zero, Vector3.one);
		}
	}

	public void Btn_Select_Level(int level)
	{
		// Selecting the current level again does nothing, not even play the sound.
		if (Select_Level == level)
		{
			return;
		}
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		Select_Level = level;
	}

	public void Btn_Start()
	{
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		QPacket start_adventure = new QPacket("startAdventure", PACKET_TYPE.POST);
		// The id is sent with its sign unchanged.
		start_adventure.Params.Add("adventure_id", MyadventureInfo.adventure_id.ToString());
		start_adventure.Params.Add("difficulty", Select_Level.ToString());

		List<UInt64> Uids = Result_Deck.Get_Regist_Uids();
		string data = string.Empty;


		// Builds ",uid,uid" from the non-empty slots, and Substring(1) then drops the leading
		// comma. For example, uids [5, 0, 9] give ",5,9" and then "5,9".
		for (int i = 0; i < Uids.Count; i++)
		{
			if (Uids[i] == 0)
			{
				continue;
			}
			data = string.Format("{0},{1}", data, Uids[i]);
		}

		data = data.Substring(1);

		start_adventure.Params.Add("ball_key_list", data);
		SingletoneMonobehaviour<TestServer>.Instance.Send(start_adventure, Adventure_Start_CallBack);
	}

	void Adventure_Start_CallBack(object[] obj)
	{
		// The UI closes once the server replies, and Close then resets its data.
		GameSceneController.Instance.CloseUi(this);
	}
}
