/*
 * Builds the item shop list from the shop item table and buys items through the server.
 * Create_List adds one shop item per listed row, Btn_BuyEvent checks the first buy cost and asks
 * for confirmation, and ConfirmPopup_CallBack sends the purchase whose reply Buy_Shopitem reports.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class Shop_Item_List : Shop_Base
{
	//--------------------------------------------------------------------------------------------------------------------------------------------------
	[SerializeField]
	Transform list_parent;

	int Select_GachaID;

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public override void Create_List()
	{
		// initialize prevents building duplicate items until Reset_Data clears the children and
		// the flag.
		if (initialize) return;
		initialize = true;

		List<static_shop_item_item> shop_list = Singletone<DataTableManager>.Instance.shop_item_DataTable.List;

		for (int i = 0; i < shop_list.Count; i++)
		{
			// Rows with item_shop_type 0 are left out of the list.
			if (shop_list[i].item_shop_type == 0) continue;
			Item_Shop_Item item = Item_Shop_Item.Create_Item(shop_list[i], list_parent, Vector3.zero, Vector3.one);
			item.Btn_BuyEvent = Btn_BuyEvent;
		}
	}

	public override void Reset_Data()
	{
		Util.RemoveChildren(list_parent);
		initialize = false;
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void Btn_BuyEvent(BaseItemFrame item_obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		Select_GachaID = Convert.ToInt32(((Item_Shop_Item)item_obj).Get_ID());

		static_shop_item_item shop_item = Singletone<DataTableManager>.Instance.shop_item_DataTable.GetData(Select_GachaID);

		// Only the first buy entry is checked: type 3 is paid in coins and type 1 in golden balls,
		// and a failed Cost_Check stops the flow before any popup.
		if (shop_item.buy_type[0] == 3)
		{
			if (!Util.Cost_Check(COST_TYPE.COIN, shop_item.buy_count[0]))
				return;
		}
		else if (shop_item.buy_type[0] == 1)
		{
			if (!Util.Cost_Check(COST_TYPE.GOLDEN_BALL, shop_item.buy_count[0]))
				return;
		}
		else
		{
			// Any other buy type ends the click silently.
			return;
		}

		string useItem = Util.TypeIdCountToLocale(new TypeIdCount(shop_item.cost_type_list[0], shop_item.cost_id_list[0], shop_item.cost_amount_list[0]));
		string name = Util.Dial_Locale(LOCALE_INDEX.buy_item);

		SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.shop), string.Format(name, useItem), ConfirmPopup_CallBack);
	}

	void ConfirmPopup_CallBack(int popupId, object obj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

		if (!(bool)obj) return;

		QPacket pkt = new QPacket("buyStorePage", PACKET_TYPE.POST);
		// Select_GachaID holds the id set by the last buy click, so the request targets that item.
		pkt.Params.Add("buy_item_id", Select_GachaID.ToString());
		SingletoneMonobehaviour<TestServer>.Instance.Send(pkt, Buy_Shopitem, false);
	}

	void Buy_Shopitem(params object[] obj)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_item_buy);

		List<RReward> shop_reward = (List<RReward>)obj[0];

		// Only the first reward in the reply is described in the success popup.
		static_item_item item = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(shop_reward[0].id);

		string[] desc = Util.UseItem_Desc_Locale(item);

		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.shop), string.Format(Util.Dial_Locale(LOCALE_INDEX.success_item), desc[0]));
	}
}
