/*
 * Hosts the shop window, where tab buttons switch between scroll areas, each backed by a Shop_Base
 * list that builds its items on first view. Open selects the tab given by its parameter, shows a
 * result popup for pending gacha results and fills the localized labels. Close resets every list
 * so the next open rebuilds them. The selected tab index is stored in UserDataManager.Shop_Index,
 * which Push returns, and the device back button closes the window while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class Shop_Menu : BaseUIFrame 
{
	/// <summary>
	/// Indexed by tab in Btn_Menu: Shop_Button needs at least as many entries as Scroll_Parent, and
	/// Shop_Base needs an entry for each index passed in.
	/// </summary>
	[SerializeField]
	private Transform[] Scroll_Parent;
	[SerializeField]
	private Button[] Shop_Button;
	[SerializeField]
	private Button[] Shop_Infomation_Button;
	[SerializeField]
	private Shop_Base[] Shop_Base;
	[SerializeField]
	private GameObject SystemInfomations;

	[SerializeField]
	private Text ShopTitleText;
	[SerializeField]
	private Text MonsterGachaText;
	[SerializeField]
	private Text BuyGoldenBallText;
	[SerializeField]
	private Text BuyItemText;
	[SerializeField]
	private Text SpecificBusinessText;
	[SerializeField]
	private Text AccountSettlementText;

	private const string LOCALE_SHOP_TITLE_LABEL = "lb_shop_item_title";
	private const string LOCALE_MONSTER_GACHA_LABEL = "lb_golden_gacha"; // "Monster Gacha"
	private const string LOCALE_BUY_GOLDENBALL_LABEL = "lb_Golden Orbs"; // "Buy Golden Orb"
	private const string LOCALE_BUY_ITEM_LABEL = "lb_Items"; // "Buy Item"
	private const string LOCALE_SPECIFICBUNINESS_LABEL = "lb_Fund_settlement_method";
	private const string LOCALE_AccountSettlemment_LABEL = "lb_Specific_trade_law";

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi(this);
	}

	public override object Push()
	{
		return UserDataManager.Shop_Index;
	}

	/// <summary>
	/// Per-tab display names, refreshed from locale data on each Open.
	/// </summary>
	string[] titles = { string.Empty, string.Empty, string.Empty, string.Empty };
	public override void Open(object param)
	{
		base.Open(param);

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);

		titles[0] = Util.Dial_Locale(LOCALE_INDEX.goldenball_gacha);
		titles[1] = Util.Dial_Locale(LOCALE_INDEX.coin_gacha);
		titles[2] = Util.Dial_Locale(LOCALE_INDEX.GoldenBall);
		titles[3] = Util.Dial_Locale(LOCALE_INDEX.use_item);

		// param must be a boxed int tab index, or the cast throws.
		Btn_Menu((int)param);

		List<RReward> new_infos = Singletone<UserDataManager>.Instance.Get_Gacha_Info();

		if (new_infos != null && new_infos.Count != 0)
		{
			// A result popup opens only for more than one entry, but pending info is cleared
			// whenever any exists, so a single pending result is dropped without a popup.
			if (new_infos.Count > 1)
			{
				SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_popup_gacha_result_New", new object[] { new_infos }, GachaResult_CallBack);
			}
			Singletone<UserDataManager>.Instance.Set_Gacha_Info(null);
		}

		// Shopmenu_title
		ShopTitleText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_SHOP_TITLE_LABEL);

		// Shopmenu_monsterGacha
		MonsterGachaText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_MONSTER_GACHA_LABEL);

		// Shopmenu_buyGoldenorb
		BuyGoldenBallText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_BUY_GOLDENBALL_LABEL);

		// Shopmenu_buyitems
		BuyItemText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_BUY_ITEM_LABEL);
		
		// restrictedCommerce_BTN
		SpecificBusinessText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_SPECIFICBUNINESS_LABEL);

		// accountSettlement_BTN
		AccountSettlementText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_AccountSettlemment_LABEL);

		// The legal information block is only ever hidden here, for any language other than
		// Japanese.
		if (!Singletone<LocaleDataManager>.Instance.IsLanguage(SystemLanguage.Japanese))
		{
			SystemInfomations.SetActive(false);
		}
	}

	void GachaResult_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		GameSceneController.Instance.Refresh_NewInfo();
	}

	public override void Close()
	{
		base.Close();

		// Resetting each list clears its items and initialize flag, so the next Btn_Menu rebuilds
		// from current data.
		foreach (Shop_Base shop_list in Shop_Base)
		{
			shop_list.Reset_Data();
		}
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	protected override void OnEnable()
	{
		base.OnEnable();
		// Subscribed here and removed in OnDisable, so the back button closes the shop only while
		// it is enabled.
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	public void Btn_Menu(int index)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		// Only the chosen tab's list is built; lists that are already initialized return at once.
		Shop_Base[index].Create_List();

		// With index 2, only Scroll_Parent[2] stays active and only Shop_Button[2] is disabled,
		// which marks the open tab.
		for (int i = 0; i < Scroll_Parent.Length; i++)
		{
			Scroll_Parent[i].gameObject.SetActive(i == index);
			Shop_Button[i].interactable = (i != index);
		}

		UserDataManager.Shop_Index = index;
	}

//--------------------------------------------------------------------------------------------------------------------------------------------------

	//'선물 상자' 버튼 클릭 처리.

	public void OnClickGiftButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_mailbox);
	}
}
