/*
 * Buttons that show the shop's legal texts and the age dialog, where each popup's callback only
 * closes it. Ordinance entries 7 and 5 are the same ones shown in the golden-ball shop's
 * first-purchase flow.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shop_SystenButton_List : MonoBehaviour
{
	void ClosePopUp(int popupid,object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
	}

	public void OpenSpecificBusiness()
	{
		//특정 상거래
		string Title = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 7);
		string Desc = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, 7);

		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_text_scroll", new object[] { Title, Desc }, ClosePopUp);
	}

	public void OpenAccountSettlement()
	{
		//자금 결제
		string Title = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 5);
		string Desc = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, 5);

		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_text_scroll", new object[] { Title, Desc }, ClosePopUp);
	}

	public void OpenChargeLimit()
	{
		// Opens the same age dialog the golden-ball shop uses, but closes it on any answer without
		// registering a birthday.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_GetAge", ClosePopUp);
	}
}
