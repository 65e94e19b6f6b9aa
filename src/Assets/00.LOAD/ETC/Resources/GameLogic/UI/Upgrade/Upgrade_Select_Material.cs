/*
 * Lists the player's monsters so one can be chosen for upgrading. Open gives Create_Party_List to
 * the sort control as its callback, and each rebuild clears the list and creates one
 * Item_Character per sorted monster, keyed by its Key. Tapping a character marks it and
 * immediately moves to the material upgrade state with its uid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Upgrade_Select_Material : BaseUIFrame
{
	const string LOCALE_LABEL_TITLE = "lb_selectmaterialist";
	const string LOCALE_LABEL_STOCK = "lb_Stock";

	[SerializeField]
	Text Label_Title;

	[SerializeField]
	Text Label_Stock;

	[SerializeField]
	Character_Sort			Party_Sort;

	[SerializeField]
	Transform				Party_list;

	// count
	[SerializeField]
	Text Lb_character_count;

	/// <summary>
	/// 0 means no monster is selected.
	/// </summary>
	ulong	SelectUid;

	/// <summary>
	/// Keys are monster keys. Add throws if the sorted list contains the same key twice.
	/// </summary>
	Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		UserDataManager.MonsterInfos.SetNew ();
		GameSceneController.Instance.CloseUi (this);
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	public override void Open (object param)
	{
		base.Open (param);
		Party_Sort.Set_Option(Character_Sort.ListType.Character, Create_Party_List);

		Label_Title.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_TITLE);
		Label_Stock.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_STOCK);
	}

	/// <summary>
	/// Both the child objects and the dictionary are cleared before rebuilding, so the count label
	/// reflects only the current list.
	/// </summary>
	void Create_Party_List()
	{
		Util.RemoveChildren (Party_list);
		All_party_list.Clear ();

		List<MonsterInfo> monster_list = Party_Sort.Get_Character_List();
		for(int i=0; i<monster_list.Count; i++){
			var leader_item = Item_Character.Create_Item(monster_list[i], ITEM_CHARACTER_TYPE.MY_BALL, Party_list, Vector3.zero, Vector3.one);
			leader_item.Set_Event_CallBack(Click_Character, null);
			All_party_list.Add(monster_list[i].Key, leader_item);
		}

		Lb_character_count.text = All_party_list.Count.ToString ();
	}
	
	void Click_Character(BaseItemFrame item)
	{
		var uid = ((Item_Character)item).Get_Uid();

		// Unmarks the previous selection before marking the new one, so at most one mark is shown.
		if(SelectUid != 0)
			All_party_list[SelectUid].Set_ClickMark (false);

		All_party_list[uid].Set_ClickMark (true);
		SelectUid = uid;
		Click_Next ();
	}

	/// <summary>
	/// With nothing selected, a notice popup is shown instead of changing state.
	/// </summary>
	public void Click_Next()
	{
		if(SelectUid == 0)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp (string.Empty, Util.Dial_Locale (LOCALE_INDEX.no_regist_char));
			return;
		}

		GameSceneController.Instance.SetState (GAME_UI_STATE.prefab_ui_upgrade_material, SelectUid);
	}

	void Material_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp (popupid);
	}
}
