/*
 * Drives the party menu's screens from a lobby whose popups and first-visit tutorials are cleared.
 * It covers deck editing by dragging balls between the list and the slots, ball and equipment
 * detail, equipping and locking, slot unlocks, inventory extension, selling, items and materials.
 * The positive tests check the exact packet each action sends; the others check that a refusal
 * shows its locale message and that game.Request returns null for the packet. Some tests first
 * rewrite text in the login answer file through EditLogin, to reach states the default data lacks,
 * such as a full or maximal inventory or an extra locked slot.
 */
using System.IO;
using Xunit;

// The party menu's screens from the lobby (decks, ball detail and equipment, selling, items and materials),
// then the checks these screens make before they send.
// Screen points of the views: deck 1's slots at (160|360|560, 1000); the ball or equipment list from (135, 600), 150 apart,
// four a row (newest first: balls 6, 5, 4, 3, then 2, 1 at y 450; equipment 5003, 5002, 5001); the equip screen's slots
// 1-3 at (110|250|390, 1000);
// the sell slots from (80, 1050); the crystals of rarity 1 at (100, 900).
public class PartyTests
{
	// the lobby, with its own popups (notices, login bonus) closed; the first visits' tutorials are not part of these jobs
	static GameFixture Lobby(string login = null, string loginEdited = null)
	{
		GameFixture game = new GameFixture();
		// The answer file is edited before the boot, since the login answer is read while booting.
		if (login != null) EditLogin(game, login, loginEdited);
		game.BootToLobby();
		// Marks the deck, ball-detail and equipment tutorials finished so they cannot cover the
		// screens under test.
		TutorialManager.Instance.SetFinish(TutorialPhase.DECK_EDIT, true);
		TutorialManager.Instance.SetFinish(TutorialPhase.BALL_DETAIL, true);
		TutorialManager.Instance.SetFinish(TutorialPhase.EQUIPMENT, true);
		for (int i = 0; i < 5 && GameFixture.Active<BasePopUpFrame>(); i++) UIManager.Instance.ClosePopUp();
		return game;
	}

	// a screen of the party menu (Party_Menu.Btn_Menu: 0 decks, 1 sell equipment, 2 materials, 3 items)
	static GameFixture Party(int menu, string login = null, string loginEdited = null)
	{
		GameFixture game = Lobby(login, loginEdited);
		game.Do("tap Pnl_MainBtn.OnClickPartyButton");
		// Btn_Menu takes the screen's index as its argument.
		game.Do("tap Party_Menu.Btn_Menu " + menu);
		return game;
	}

	// the user data the server stand-in answers at login, changed for one test
	static void EditLogin(GameFixture game, string from, string to)
	{
		string file = Path.Combine(game.ServerData, "getLoginPage.json");
		string json = File.ReadAllText(file);
		// Fails the test if the text to replace is missing, so a changed data file cannot leave
		// the test running on unedited data. Replace changes every occurrence.
		Assert.Contains(from, json);
		File.WriteAllText(file, json.Replace(from, to));
	}

	[Fact]
	public void A_ball_dragged_out_of_a_deck_and_another_in_sorted_then_closing_saves_the_decks()
	{
		// ball 6 is in no deck and not exploring, so the deck takes it
		using GameFixture game = Party(0);
		Assert.Contains("Lb_LeaderSkill_Name: 最大HPアップ", game.Show());

		// Drags slot 1's ball out to the list area, emptying the slot, then drags the list's first
		// cell, ball 6, into it.
		game.Do("drag 160 1000 160 700");
		game.Do("drag 135 600 160 1000");
		// a ball at its maximum level shows no level; its attack is ball 6's
		Assert.Contains("prefab_ui_item_partydeck(Clone)/Grid/Char_Slot_1/Status/lb_Att: 265", game.Show());

		game.Do("tap Character_Sort.OnClickSortButton");
		Assert.Contains("Btn_Sort_1/Label: 攻撃力順", game.Show());
		// The sort popup's first choice is attack order, after which ball 3 is listed ahead of
		// ball 2.
		game.Do("tap Popup_Sort.Click_SortMenu 1");
		string list = game.Show();
		Assert.True(list.IndexOf("List/character_0003/") < list.IndexOf("List/character_0002/"));

		game.Do("tap Party_Main.OnClickCloseButton");
		// Closing sends all three decks in one packet, with deck 1 now starting with ball 6.
		Assert.Equal("ballDeckConfigurePage deck_idx=1 ball_idx1_list=6,2,3 ball_idx2_list=2,1,0 ball_idx3_list=3,3,0", game.Request("ballDeckConfigurePage"));
		Assert.False(GameFixture.Active<Party_Main>());
	}

	[Fact]
	public void A_ball_the_list_marks_exploring_or_in_the_deck_is_not_taken_into_the_deck()
	{
		using GameFixture game = Party(0);
		game.Do("drag 160 1000 160 700");
		string screen = game.Show();
		Assert.Contains("List/character_0004/obj_disable/disable_text: 探検", screen);
		Assert.Contains("List/character_0002/obj_disable/disable_text: 編成中", screen);

		// The first row's fourth cell is ball 4, marked exploring; the second row's first cell is
		// ball 2, already in the deck. Neither drop fills the slot.
		game.Do("drag 435 600 160 1000");
		game.Do("drag 135 450 160 1000");
		Assert.Contains("List/character_0004/lbl_level", game.Show());

		game.Do("tap Party_Main.OnClickCloseButton");
		// Slot 1 is still empty, so closing is refused with the empty-slot message and nothing is
		// sent.
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: " + Util.Dial_Locale(LOCALE_INDEX.empty_party_slot), game.Show());
		Assert.Null(game.Request("ballDeckConfigurePage"));
	}

	[Fact]
	public void A_ball_opens_its_detail_its_equipment_slot_the_equip_screen_where_a_drag_equips_and_the_item_status_locks()
	{
		using GameFixture game = Party(0);
		// A held touch on the second row's second cell, ball 1, opens its detail.
		game.Do("touch 285 450 0.6");
		Assert.Contains("prefab_ui_dlg_ballstatus(Clone)/Grp_Equip/Slot_1/equip_5001/lbl_level: 2", game.Show());

		game.Do("touch 160 400");
		game.Require(() => GameFixture.Active<Party_Equip>(), 5, "the equip screen");
		// The list's second cell is equipment 5002, dropped on slot 2. After the confirmation the
		// packet sends ball 1 as ball_id=101 and slot_idx=1, so the slot index counts from 0.
		game.Do("drag 285 600 250 1000");
		game.Do("tap YesNoPopUp.OnClickYesButton");
		Assert.Equal("settingEquipmentPage ball_id=101 equip_key=5002 slot_idx=1", game.Request("settingEquipmentPage"));
		game.Require(() => game.Show().Contains("Grp_Equip/Slot_2/equip_5002(Copy)"), 5, "the equipment in slot 2");

		// A held touch on the first cell, 5003, opens its item status. The lock button there sends
		// a toggle, and the mark turns to locked once the toggle is answered.
		game.Do("touch 135 600 0.6");
		Assert.Contains("Btn_Lock/Unlock/Label: Unlocked", game.Show());
		game.Do("click Btn_Lock");
		Assert.Equal("equipLockOnOffPage equip_key=5003", game.Request("equipLockOnOffPage"));
		game.Require(() => game.Show().Contains("Btn_Lock/Lock/Label: Locked"), 5, "the locked mark");
	}

	[Fact]
	public void A_locked_slot_unlocks_for_its_price()
	{
		using GameFixture game = Party(0);
		// The first row's fourth cell is ball 3; the touch at (420, 400) on its detail opens the
		// equip screen.
		game.Do("touch 585 600 0.6");
		game.Do("touch 420 400");
		game.Require(() => GameFixture.Active<Party_Equip>(), 5, "the equip screen");

		// Slot 3 is locked. Touching it asks to pay, and yes sends ball 3 as ball_id=103 with
		// slot_id=2, slot 3 counted from 0.
		game.Do("touch 390 1000");
		Assert.Contains("_commentLabel:", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");
		Assert.Equal("unlockEquipPage ball_id=103 slot_id=2", game.Request("unlockEquipPage"));
	}

	[Fact]
	public void A_full_equipment_inventory_opens_the_extend_popup_which_extends_it()
	{
		using GameFixture game = Lobby("\"max_equip\":\"50\"", "\"max_equip\":\"2\"");

		game.Do("tap Pnl_Middle.OnClickQuestButton");
		game.Require(() => GameFixture.Active<Popup_Equip_Extend>(), 5, "the full inventory popup");
		game.Do("tap Popup_Equip_Extend.OnClick_Button 1");
		game.Do("tap YesNoPopUp.OnClickYesButton");

		Assert.NotNull(game.Request("expandEquipInventoryPage"));
		// The new maximum, 60, is read back into user_max_count.
		game.Require(() => UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP] == 60, 5, "the larger inventory");
	}

	[Fact]
	public void Equipment_put_on_a_sell_slot_is_sold_after_the_confirmation()
	{
		using GameFixture game = Party(1);
		// Drops 5002 on the first sell slot; the slot and the confirmation both show the same
		// price, 80.
		game.Do("drag 285 600 80 1050");
		Assert.Contains("Sell_Price_Text: 80", game.Show());

		game.Do("tap Party_Equip_Sell.Btn_Sell");
		Assert.Contains("prefab_ui_dlg_selling(Clone)/Sell_Price: 80", game.Show());
		game.Do("tap Popup_Sell.Btn_Yes");
		Assert.Equal("sellEquipPage sell_list=5002", game.Request("sellEquipPage"));
		game.Require(() => game.Show().Contains("売却しました"), 5, "the sold message");
		// Once sold, 5002 is gone from the local item data as well.
		Assert.Null(UserDataManager.ItemInfos.GetData(5002));
	}

	[Fact]
	public void An_item_is_used_and_a_material_describes_itself()
	{
		using GameFixture game = Party(3);
		Assert.Contains("item_10_601/Lb_Item_name: パワーポーション", game.Show());
		game.Do("tap Item_Using_Item.Btn_Use");
		Assert.Equal("useItemPage item_id=601", game.Request("useItemPage"));
		game.Require(() => game.Show().Contains("パワーポーションを使用中です。"), 5, "the used message");

		game.Do("tap ConfirmPopUp.OnClickConfirmButton");
		game.Do("tap Party_Item_List.OnClickCloseButton");
		// Entry 2 of the party menu is materials; the count label keeps its size and colour markup
		// in the shown text.
		game.Do("tap Party_Menu.Btn_Menu 2");
		Assert.Contains("Slot_1/material_0501/obj_back/Lb_Count: <size=20>X</size><color=#ffffff>5</color>", game.Show());
		game.Do("touch 100 900 0.6");
		Assert.Contains("prefab_ui_dlg_infomation(Clone)/Lb_Comment: 火のカード", game.Show());
	}

	[Fact]
	public void A_deck_with_an_empty_slot_is_not_saved()
	{
		using GameFixture game = Party(0);
		// Leaving slot 1 empty and closing keeps the deck screen open with the empty-slot message.
		game.Do("drag 160 1000 160 700");

		game.Do("tap Party_Main.OnClickCloseButton");

		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: " + Util.Dial_Locale(LOCALE_INDEX.empty_party_slot), game.Show());
		Assert.True(GameFixture.Active<Party_Main>());
		Assert.Null(game.Request("ballDeckConfigurePage"));
	}

	[Fact]
	public void Equipment_dropped_on_a_locked_slot_is_not_equipped()
	{
		using GameFixture game = Party(0);
		game.Do("touch 585 600 0.6");
		game.Do("touch 420 400");
		game.Require(() => GameFixture.Active<Party_Equip>(), 5, "the equip screen");

		// Slot 3 at (390, 1000) is locked, so a drop there raises no question and sends nothing.
		game.Do("drag 285 600 390 1000");

		Assert.False(GameFixture.Active<YesNoPopUp>());
		Assert.Null(game.Request("settingEquipmentPage"));
	}

	[Fact]
	public void The_second_equipment_slot_opens_by_awakening_not_for_a_price()
	{
		using GameFixture game = Party(0, "\"equip_slot\":\"0,0,-1\"", "\"equip_slot\":\"0,-1,-1\"");
		game.Do("touch 585 600 0.6");
		game.Do("touch 290 400");
		game.Require(() => GameFixture.Active<Party_Equip>(), 5, "the equip screen");

		// Slot 2 answers with the awakening message instead of a price question, and no unlock
		// request goes out.
		game.Do("touch 250 1000");

		Assert.False(GameFixture.Active<YesNoPopUp>());
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: " + Util.Dial_Locale(LOCALE_INDEX.awake_open_slot), game.Show());
		Assert.Null(game.Request("unlockEquipPage"));
	}

	[Fact]
	public void Selling_with_nothing_selected_only_says_so()
	{
		using GameFixture game = Party(1);

		// With no equipment on a sell slot, the sell button shows only the no-item message.
		game.Do("tap Party_Equip_Sell.Btn_Sell");

		Assert.False(GameFixture.Active<Popup_Sell>());
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: " + Util.Dial_Locale(LOCALE_INDEX.no_regist_item), game.Show());
		Assert.Null(game.Request("sellEquipPage"));
	}

	[Fact]
	public void Selling_rare_equipment_asks_with_the_rare_warning()
	{
		using GameFixture game = Party(1);
		// The first cell, 5003, goes on the sell slot; the selling dialog must then carry the
		// start_sell_2 text.
		game.Do("drag 135 600 80 1050");

		game.Do("tap Party_Equip_Sell.Btn_Sell");

		Assert.Contains("prefab_ui_dlg_selling(Clone)/Lb_Comment: " + Util.Dial_Locale(LOCALE_INDEX.start_sell_2), game.Show());
	}

	[Fact]
	public void The_largest_inventory_is_not_extended()
	{
		using GameFixture game = Party(0, "\"max_equip\":\"50\"", "\"max_equip\":\"100\"");
		game.Do("touch 285 450 0.6");
		game.Do("touch 160 400");
		game.Require(() => GameFixture.Active<Party_Equip>(), 5, "the equip screen");

		// With the maximum set to 100, the extend button is refused with the max_extend message
		// and nothing is sent.
		game.Do("tap Party_Equip.Btn_Excend_Inven");

		Assert.False(GameFixture.Active<YesNoPopUp>());
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: " + Util.Dial_Locale(LOCALE_INDEX.max_extend), game.Show());
		Assert.Null(game.Request("expandEquipInventoryPage"));
	}
}
