/*
 * Lists purchasable golden-ball packs and runs each purchase through age and monthly spending
 * checks. Create_List first makes sure birth data has been requested. It then asks the payment
 * module for the store's products, and Selling_List_CallBack pairs each product with a cash table
 * row and builds one shop item per match. A buy click goes through a yes/no popup, an age bracket
 * check on BirthData and, for some brackets, a monthly limit popup before Payment_Start bills the
 * product. Check_Birth either walks a new user through the age dialog and two ordinance popups or
 * fetches birth data directly, and Check_BirthDay_CallBack stores the reply.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using System.Linq;

public class Shop_GoldenBall_List : Shop_Base
{
	//--------------------------------------------------------------------------------------------------------------------------------------------------
	[SerializeField]
	Transform list_parent;
	[SerializeField]
	Shop_Menu ShopMenu;

	int Select_GachaID;

	/// <summary>
	/// While true, the list is built from every cash table row with a blank payment instead of
	/// querying the store; Create_List sets it to false before listing.
	/// </summary>
	bool TestCheck = true;
	/// <summary>
	/// Set once a birthday reply arrives, so Create_List stops re-running Check_Birth on later
	/// opens.
	/// </summary>
	bool BirthCheck;

	/// <summary>
	/// Cash id of the item last clicked; Payment_Start uses it as a key into goldenball_list.
	/// </summary>
	int Select_Cash_ID;

	/// <summary>
	/// Store products keyed by cash table id, filled only from the store reply; an item can be
	/// billed only if its cash id is a key here.
	/// </summary>
	Dictionary<int, payment> goldenball_list = new Dictionary<int, payment>();

	getBirthDayPage BirthData;

	/// <summary>
	/// Id of the age dialog opened by Check_Birth, kept so a cancel answer can close it too; stays
	/// -1 if the dialog was never opened.
	/// </summary>
	int mCheckAgePopupID = -1;

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public override void Create_List()
	{
		// Runs before the initialize guard, so birth data is requested again on each open until a
		// reply has arrived.
		if (!BirthCheck)
		{
			Check_Birth();
		}

		if (initialize) return;
		initialize = true;

		TestCheck = false;

		// Added with += and removed in Reset_Data; the initialize guard above keeps repeated opens
		// from adding the handler twice.
		SingletoneMonobehaviour<Payment_Module>.Instance.CheckPaymentsCallback += Selling_List_CallBack;

		SingletoneMonobehaviour<Payment_Module>.Instance.PaymentCallback = Payment_CallBack;

		if (!TestCheck)
		{
			SingletoneMonobehaviour<Payment_Module>.Instance.ExecuteCheckPayments();
		}
		else
		{
			Selling_List_CallBack(null);
		}

		// While the golden-ball shop tutorial is unfinished, the home scene state is switched and
		// the tutorial is started each time the list is first built.
		if (!SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.GB_SHOP))
		{
			SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(11);
			SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
		}
	}

	public override void Reset_Data()
	{
		SingletoneMonobehaviour<Payment_Module>.Instance.CheckPaymentsCallback -= Selling_List_CallBack;
		SingletoneMonobehaviour<Payment_Module>.Instance.PaymentCallback = null;
		Util.RemoveChildren(list_parent);
		initialize = false;
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void Selling_List_CallBack(List<payment> list)
	{
		List<static_cash_item> sale_data = Singletone<DataTableManager>.Instance.cash_table_DataTable.List;

		if (!TestCheck)
		{
			// Clearing first keeps keys from a previous reply from colliding with Add below; two
			// products mapping to the same cash id would still throw.
			goldenball_list.Clear();
			for (int i = 0; i < list.Count; i++)
			{
				for (int k = 0; k < sale_data.Count; k++)
				{
					// A product matches a row whose pid_aos equals its product id; the break keeps
					// only the first matching row, and products with no row are dropped.
					if (list[i].productid == sale_data[k].pid_aos)
					{
						goldenball_list.Add(sale_data[k].cash_id, list[i]);
						break;
					}
				}
			}

			// Sorting the keys shows items in ascending cash id order, e.g. matches with ids 3, 1,
			// 2 are shown as 1, 2, 3, whatever order the store returned.
			List<int> goldens = goldenball_list.Keys.ToList();
			goldens.Sort();

			foreach (int cash_id in goldens)
			{
				static_cash_item Content = Singletone<DataTableManager>.Instance.cash_table_DataTable.GetData(cash_id);
				Item_Shop_Item item = Item_Shop_Item.Create_Item(Content, goldenball_list[cash_id], list_parent, Vector3.zero, Vector3.one);
				item.Btn_BuyEvent = Btn_BuyEvent;
			}
		}
		else
		{
			payment payment = new payment();
			for (int i = 0; i < sale_data.Count; i++)
			{
				Item_Shop_Item item = Item_Shop_Item.Create_Item(sale_data[i], payment, list_parent, Vector3.zero, Vector3.one);
				item.Btn_BuyEvent = Btn_BuyEvent;
			}
		}
	}

	public void Btn_BuyEvent(BaseItemFrame item_obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		Select_Cash_ID = Convert.ToInt32(((Item_Shop_Item)item_obj).Get_ID());

		var gold_item = Singletone<DataTableManager>.Instance.cash_table_DataTable.GetData(Select_Cash_ID);

		// The shown amount is base plus bonus quantity, e.g. 100 and 20 give "120" followed by the
		// currency name.
		string name = string.Format("{0} {1}", gold_item.cash_quantity + gold_item.bonus_quantity, Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.cash_locale, 1));

		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.shop), string.Format(Util.Dial_Locale(LOCALE_INDEX.buy_item), name), Buy_Check_CallBack);
	}

	public void Buy_Check_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		if ((bool)obj)
		{
			// Brackets on cesaLimitAge: 16 or less and 17 to 19 both show the monthly limit popup
			// before billing, while 20 or more bills at once. BirthData must already have been set
			// by Check_BirthDay_CallBack.
			if (BirthData.cesaLimitAge <= 16) //16
			{
				View_PaymentInfo(0);
			}
			else if (BirthData.cesaLimitAge >= 20) //20
			{
				Payment_Start();
			}
			else
			{
				View_PaymentInfo(1);
			}
		}
	}

	void View_PaymentInfo(int type)
	{
		string Desc = string.Format(Util.Dial_Locale(LOCALE_INDEX.month_limite_payment), BirthData.limit, BirthData.chargeMoneyThisMonth);

		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limite_payment), Desc, PaymantInfo_CallBack);
	}

	void PaymantInfo_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		Check_Limit_Payment();
	}

	void Check_Limit_Payment()
	{
		// Purchase is refused once this month's charges reach the limit, e.g. limit 5000 with 5000
		// charged is refused, while 4999 charged proceeds.
		if (BirthData.limit <= BirthData.chargeMoneyThisMonth)
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.limite_payment), Util.Dial_Locale(LOCALE_INDEX.over_month_payment));
		}
		else
		{
			Payment_Start();
		}
	}

	void Payment_Start()
	{
		// The indexer throws if the clicked cash id was not added by Selling_List_CallBack.
		var cash_product = goldenball_list[Select_Cash_ID];

		SingletoneMonobehaviour<Payment_Module>.Instance.RequestBilling(Select_Cash_ID, cash_product);
	}

	void Payment_CallBack(int golden_ball_count)
	{
		string name = string.Format("{0} {1}{2}", Util.Dial_Locale(LOCALE_INDEX.GoldenBall), golden_ball_count, Util.Dial_Locale(LOCALE_INDEX.amount));

		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.success_item), name));

		// Re-requests birth data after a purchase so chargeMoneyThisMonth is current for the next
		// limit check.
		Get_BirthData();
	}

	// 생년월일 체크 및 안내
	void Check_Birth()
	{
		//생년월일 설정 창
		if (!UserDataManager.User_Regist_Birth)
		{
			this.mCheckAgePopupID = SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_GetAge", Check_Age_CallBack);
		}
		else
		{
			Get_BirthData();
		}
	}
	// 팝업(결제안내) 확인 창
	void Check_Age_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
		//확인
		if (!(bool)obj)
		{
			// On a false answer the dialog stored in mCheckAgePopupID is also closed and the flow
			// stops, leaving the birthday unregistered.
			if (this.mCheckAgePopupID != -1)
			{
				SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(this.mCheckAgePopupID);
			}
			return;
		}

		// 확인 시 팝업(화폐관련 및 법률) 출력
		string Title = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 5);
		string Desc = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, 5);
		// Ordinance text 5 is shown first and its callback then shows text 7, so both must be
		// confirmed before the birthday is marked registered.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_text_scroll", new object[] { Title, Desc }, Check_Payment_1_CallBack);
	}
	// 팝업(결제규약법) 확인 창
	void Check_Payment_1_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

		// 확인 시 팝업(결제규약법) 출력
		string Title = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 7);
		string Desc = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, 7);
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_text_scroll", new object[] { Title, Desc }, Check_Payment_2_CallBack);
	}
	// 팝업(특정상거래규약법) 확인 창
	void Check_Payment_2_CallBack(int popupid, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

		// 확인 시 결제 가능하도록
		UserDataManager.User_Regist_Birth = true;

		// Birth data is fetched only after registration is set, and the tutorial is notified after
		// the last ordinance popup closes.
		Get_BirthData();

		SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
	}

	void Get_BirthData()
	{
		QPacket pkg = new QPacket("getBirthDayPage", PACKET_TYPE.POST);

		pkg.open_popup = false;

		SingletoneMonobehaviour<TestServer>.Instance.Send(pkg, Check_BirthDay_CallBack, false);
	}

	public void Check_BirthDay_CallBack(object[] obj)
	{
		BirthCheck = true;
		// The as cast leaves BirthData null if the reply is not a getBirthDayPage, while
		// BirthCheck is still set.
		BirthData = obj[0] as getBirthDayPage;
	}
}
