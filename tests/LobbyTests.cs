/*
 * Boots a GameFixture partway or all the way to the lobby, drives it with game.Do commands, and
 * checks three things: the labels game.Show lists as path and text, which views GameFixture.Active
 * finds, and the packets game.Request recorded. Most tests start from Lobby(); the terms, notice
 * and nickname tests stop earlier in the boot. A null from game.Request shows that a packet was
 * never sent, which is how the refusal tests prove a check ran on the client.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The terms declined, a notice's detail, the lobby's header, footer, back key and stamina, the main menu's
// popups, and the UI framework's popup stack, back stack and loading curtain; then the nickname's checks before joinUserPage.
// (The join, the title, the notice list and the login bonus are in BootTests.)
// Screen points of the views: the terms' consent toggle at (360, 300); the notice rows from the top at (360, 760) and (360, 650);
// the lead ball at (360, 820); the tips' page at (360, 700).
public class LobbyTests
{
	/// <summary>
	/// The caller owns the returned fixture and must dispose it, which each test does with a using
	/// declaration.
	/// </summary>
	static GameFixture Lobby()
	{
		GameFixture game = new GameFixture();
		game.BootToLobby();
		return game;
	}

	[Fact]
	public void Declining_the_terms_asks_to_quit_and_no_returns_to_them()
	{
		using var game = new GameFixture();
		game.Boot();
		game.Require(() => GameFixture.Active<Popup_Agree>(), 60, "the terms");
		Assert.Contains("prefab_ui_dlg_Agree(Clone)/_titleLabel: 利用規約", game.Show());

		// Declining does not close the terms; it raises a yes/no question over them.
		game.Do("click NoButton");
		Assert.Contains("prefab_ui_dlg_yes_no(Clone)/_commentLabel: 利用規約に同意してください。", game.Show());
		game.Do("click Btn_No");

		// No removes the question and leaves the terms open, so the boot never goes on to the
		// title.
		Assert.DoesNotContain("prefab_ui_dlg_yes_no", game.Show());
		Assert.True(GameFixture.Active<Popup_Agree>());
		Assert.False(GameFixture.Active<Pnl_Title>());
	}

	[Fact]
	public void A_notice_touched_in_the_list_opens_its_page()
	{
		using var game = new GameFixture();
		game.BootToTitle();
		game.Do("click Btn_Title");
		game.Require(() => GameFixture.Active<Popup_Notice>(), 10, "the notice list");

		// The second notice row from the top. Its detail request carries infoId=1, and the page
		// text ends up in Notice.html under persistentDataPath for the web view.
		game.Do("touch 360 650");

		game.Require(() => GameFixture.Active<Main_Webview>(), 10, "the notice's page");
		Assert.Equal("requestInformationDetailPage infoId=1 country_code=JP", game.Request("requestInformationDetailPage"));
		Assert.Contains("<h1>Welcome to Bumper</h1><br>Thank you", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Notice.html")));
	}

	[Fact]
	public void The_header_shows_the_user_the_footer_opens_its_screens_and_the_back_key_asks_to_quit()
	{
		using var game = Lobby();
		string lobby = game.Show();
		Assert.Contains("prefab_ui_lobby_profile/_level_Label: 2", lobby);
		Assert.Contains("prefab_ui_lobby_profile/_stemina_Label: 30/32", lobby);
		Assert.Contains("prefab_ui_lobby_profile/_coinLabel: 5000", lobby);
		Assert.Contains("prefab_ui_lobby_profile/_goldenBallLabel: 25", lobby);

		game.Do("tap Pnl_MainBtn.OnClickPartyButton");
		Assert.True(GameFixture.Active<Party_Menu>());
		game.Do("tap Pnl_MainBtn.OnClickUpgradeButton");
		Assert.True(GameFixture.Active<Upgrade_Menu>());
		game.Do("tap Pnl_MainBtn.OnClickFriendButton");
		Assert.True(GameFixture.Active<Friend_Menu>());
		game.Do("tap Pnl_MainBtn.OnClickShopButton");
		Assert.True(GameFixture.Active<Shop_Menu>());
		// Closes at most five popups and stops early once none is active, so a popup that will not
		// close cannot hang the test.
		for (int i = 0; i < 5 && GameFixture.Active<BasePopUpFrame>(); i++) UIManager.Instance.ClosePopUp();
		game.Do("tap Pnl_MainBtn.OnClickHomeButton");
		Assert.True(GameFixture.Active<Pnl_Middle>());
		Assert.False(GameFixture.Active<Shop_Menu>());

		// The first escape on the lobby asks to quit; the second dismisses that question rather
		// than quitting, so the yes/no popup is gone.
		game.Do("key escape");
		Assert.Contains("prefab_ui_dlg_yes_no(Clone)/_commentLabel: ゲームを終了しますか？", game.Show());
		game.Do("key escape");
		Assert.False(GameFixture.Active<YesNoPopUp>());
	}

	[Fact]
	public void The_lead_ball_swiped_away_shows_the_next_ball_of_the_party()
	{
		using var game = Lobby();
		Assert.Contains("prefab_ui_lobby_middle(Clone)/_ballNameLebel: クァール", game.Show());

		game.Do("drag 500 820 100 820");

		Assert.Contains("prefab_ui_lobby_middle(Clone)/_ballNameLebel: ウンディーネ", game.Show());
	}

	[Fact]
	public void Stamina_recharges_a_point_after_five_minutes_of_game_time()
	{
		using var game = Lobby();
		Assert.Contains("prefab_ui_lobby_profile/_stemina_Label: 30/32", game.Show());

		// Waits 301 seconds, one past five minutes, so one point is added and 30/32 becomes 31/32.
		game.Do("wait 301");

		// addStaminaPage carries no parameters, so its recorded text, trimmed, is just the packet
		// name.
		Assert.Equal("addStaminaPage", game.Request("addStaminaPage")?.Trim());
		Assert.Contains("prefab_ui_lobby_profile/_stemina_Label: 31/32", game.Show());
	}

	[Fact]
	public void The_main_menu_opens_the_options_tips_payment_info_and_terms()
	{
		using var game = Lobby();
		GameConfig config = UserDataManager.GameConfigData;
		// A fresh GameConfig makes the option screen start from its defaults. The finally block
		// restores the shared static config even when an assertion fails, so later tests see the
		// original.
		UserDataManager.GameConfigData = new GameConfig();
		try {
			game.Do("tap Pnl_ProfileBG.OnClickMenuButton");
			Assert.Contains("prefab_ui_dig_mainmenu(Clone)/Grp_Menu/Btn_Achievement/Badge/Newcount: 2", game.Show());

			game.Do("tap MenuPopUp.OnClickOptionButton");
			game.Do("tap OptionPopUp.OnClickBgmOnOff false");
			game.Do("tap OptionPopUp.OnValueChanged_SEVolume 0.25");
			game.Do("tap OptionPopUp.OnClickConfirm");
			// The defaults passed to PlayerPrefs differ from the expected values, so a key that
			// was never written fails the check instead of passing by default.
			Assert.Equal(0, PlayerPrefs.GetInt("Config_BgmOn", 1));
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("Config_SoundVolume", 1f));
			Assert.True(GameFixture.Active<MenuPopUp>());

			game.Do("tap MenuPopUp.OnClickTipButton");
			Assert.Contains("prefab_ui_dlg_tips(Clone)/lb_count: 1/4", game.Show());
			// A leftward drag on the tips page moves to the next page, and a rightward one moves
			// back.
			game.Do("drag 600 700 200 700");
			Assert.Contains("prefab_ui_dlg_tips(Clone)/lb_count: 2/4", game.Show());
			game.Do("drag 200 700 600 700");
			Assert.Contains("prefab_ui_dlg_tips(Clone)/lb_count: 1/4", game.Show());
			game.Do("tap Popup_Tips.OnClickConfirmButton");

			game.Do("tap MenuPopUp.OnClickBuyInfoButton");
			Assert.Contains("prefab_ui_dlg_payment_info(Clone)/Current_Goldenball: 購入 : 20数量", game.Show());
			game.Do("tap Popup_PaymentInfo.OnClickConfirmButton");

			// the terms to read only: no decline, no consent box
			game.Do("tap MenuPopUp.OnClickOrdinanceButton");
			Popup_Agree terms = UnityEngine.Object.FindObjectOfType<Popup_Agree>();
			Assert.False(terms.transform.Find("Buttons/NoButton").gameObject.activeSelf);
			game.Do("tap Popup_Agree.OnClickYesButton");
			Assert.False(GameFixture.Active<Popup_Agree>());
			Assert.True(GameFixture.Active<MenuPopUp>());
		} finally {
			UserDataManager.GameConfigData = config;
		}
	}

	[Fact]
	public void Popups_stack_over_the_dimmed_ground_and_close_from_the_top()
	{
		using var game = Lobby();
		game.Do("tap Pnl_ProfileBG.OnClickMenuButton");
		game.Do("tap MenuPopUp.OnClickTipButton");
		// The dimmed ground is a single object in the popup layer. It is reordered to sit directly
		// below whichever popup is on top: here the tips, so its sibling index is one less than
		// theirs.
		Transform ground = UIManager.Instance.PopUpLayer.Find("prefab_ui_dlg_ground(Clone)");
		Transform tips = UnityEngine.Object.FindObjectOfType<Popup_Tips>().transform;
		Transform menu = UnityEngine.Object.FindObjectOfType<MenuPopUp>().transform;
		Assert.True(ground.gameObject.activeSelf);
		Assert.Equal(tips.GetSiblingIndex() - 1, ground.GetSiblingIndex());

		game.Do("key escape");
		Assert.False(GameFixture.Active<Popup_Tips>());
		// Escape closes only the top popup, and the ground moves down to sit right below the menu.
		Assert.Equal(menu.GetSiblingIndex() - 1, ground.GetSiblingIndex());

		game.Do("key escape");
		Assert.False(GameFixture.Active<MenuPopUp>());
		// Once the last popup closes, the ground is deactivated but kept, since the same Transform
		// can still be read.
		Assert.False(ground.gameObject.activeSelf);
	}

	[Fact]
	public void The_loading_curtain_is_drawn_then_lifted()
	{
		using var game = Lobby();
		bool drawn = false;

		// The label is on screen right after the call, but the callback may come later, once the
		// curtain is fully drawn.
		IndicatorManager.Instance.OpenLoadingPopUp(() => drawn = true);
		Assert.Contains("lb_Loading: Now Loading...", game.Show());
		game.Require(() => drawn, 5, "the curtain drawn");

		IndicatorManager.Instance.CloseLoadingPopUp();
		// Closing is not immediate, so the test waits until the popup is gone.
		Assert.True(game.WaitFor(() => !GameFixture.Active<Popup_Loading>(), 5));
	}

	[Fact]
	public void Going_back_reopens_the_previous_screen_with_its_pushed_parameter()
	{
		using var game = Lobby();
		game.Do("tap Pnl_ProfileBG.OnClickGoldenBallButton");
		Assert.Contains("lb_Name: ゴールデンボール5個", game.Show());
		game.Do("tap Pnl_MainBtn.OnClickPartyButton");
		Assert.False(GameFixture.Active<Shop_Menu>());

		game.Do("tap Party_Menu.OnClickCloseButton");

		// Closing the party pops the back stack to the shop state and reopens it with the same
		// golden-ball goods, so the parameter pushed with the shop survives the trip.
		Assert.Equal(GAME_UI_STATE.prefab_ui_shop, GameSceneController.Instance.CurrentState);
		Assert.Contains("lb_Name: ゴールデンボール5個", game.Show());
	}

	[Fact]
	public void A_nickname_empty_or_with_a_forbidden_character_is_refused_before_any_packet()
	{
		using var game = new GameFixture();
		game.BootToNickname();

		game.Do("click Btn_Join");
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: この名前は使えません。", game.Show());
		game.Do("click Btn_Confirm");
		// A tag character gets the same refusal as the empty name.
		game.Do("type InputField_Nickname Hero<b>");
		game.Do("click Btn_Join");
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: この名前は使えません。", game.Show());
		game.Do("click Btn_Confirm");
		// Thirteen characters trigger the separate length message.
		game.Do("type InputField_Nickname Hero678901234");
		game.Do("click Btn_Join");
		Assert.Contains("prefab_ui_dlg_confirm(Clone)/_commentLabel: 名前が長すぎます。", game.Show());

		Assert.True(GameFixture.Active<Popup_Nickname>());
		// Every refusal happens on the client: the join packet is never sent and the nickname
		// popup stays open.
		Assert.Null(game.Request("joinUserPage"));
	}
}
