/*
 * Opens the lobby's shop through the GameFixture and checks the gacha, the golden-ball store and
 * the item shop by their screen text, by the requests sent to the stubbed server and by the wallet
 * in UserDataManager. Each test makes its own fixture and reaches a shop tab with ToShop, changing
 * server answers with Answer before that; REWARD builds the reward entries of a gacha answer. The
 * constructor turns the lobby tutorial off in the shared settings. Dispose restores the setting
 * and clears Store.TestOnly_AnswerPaid, so nothing one test sets carries into the next.
 */
using UnityEngine.SceneManagement;
using Xunit;

// The shop's gacha through its production and result scenes, the golden-ball purchase through the store, the item shop
public class ShopTests : System.IDisposable
{
	/// <summary>
	/// One reward entry of a gacha answer, with {0} standing for the ball id and {1} for its key.
	/// Reward fills them with Replace rather than string.Format, because Format would treat the
	/// JSON's own braces as format items.
	/// </summary>
	const string REWARD = "{\"base_type\":\"8\",\"base_id\":\"{0}\",\"type\":\"8\",\"id\":\"{0}\",\"amount\":\"1\",\"total_amount\":\"1\",\"key\":\"{1}\",\"atk\":\"150\",\"hp\":\"1100\",\"sp\":\"0\",\"luck\":\"35\",\"speed\":\"45\",\"def\":\"40\"}";

	/// <summary>
	/// The setting as it was before the test, so Dispose can put it back.
	/// </summary>
	readonly bool _disableTutorial;

	// the lobby's tutorial is not what these tests are about
	public ShopTests()
	{
		// xUnit makes a new instance for each test, so the setting is saved and switched off again
		// for every test.
		_disableTutorial = BumperSettings.GetInstance().DisableTutorial;
		BumperSettings.GetInstance().DisableTutorial = true;
	}

	public void Dispose()
	{
		BumperSettings.GetInstance().DisableTutorial = _disableTutorial;
		// Only the paid-purchase test turns the paid store answer on, and resetting it here keeps
		// it off for all the others.
		Store.TestOnly_AnswerPaid = false;
	}

	static string Reward(int ballId, int key)
	{
		// Replace changes every occurrence, so Reward(102, 5) sets both base_id and id to "102"
		// and key to "5".
		return REWARD.Replace("{0}", ballId.ToString()).Replace("{1}", key.ToString());
	}

	/// <summary>
	/// The tab is the shop menu index. The tests use 0 for the monster gacha, 1 for the equipment
	/// gacha, 2 for golden balls and 3 for items.
	/// </summary>
	static void ToShop(GameFixture game, int tab)
	{
		game.BootToLobby();
		game.Do("tap Pnl_MainBtn.OnClickShopButton");
		game.Require(() => GameFixture.Active<Shop_Menu>(), 5, "the shop");
		game.Do("tap Shop_Menu.Btn_Menu " + tab);
	}

	[Fact]
	public void A_draw_goes_through_the_production_and_result_scenes_back_to_the_shop_which_lists_what_was_drawn()
	{
		using var game = new GameFixture();
		// After the draw the wallet holds 15 paid and 5 free balls. The rewards are ball 102 and
		// then ball 101, and the result scene shows them in that order.
		game.Answer("gachaPage", "{\"retcode\":\"1\",\"price_type\":\"1\",\"paid_golden_ball\":\"15\",\"free_golden_ball\":\"5\",\"coin\":\"5000\",\"reward_list\":["
			+ Reward(102, 5) + "," + Reward(101, 0) + "]}");
		ToShop(game, 0);
		Assert.Contains("Btn_Gacha_1/lb_button: モンスターガチャ", game.Show());

		game.Do("tap Item_Gacha.Btn_Gacha 0");
		Assert.Contains("ゴールデンボール5個で1回引きますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => SceneManager.GetActiveScene().name == "GachaResultScene", 10, "the gacha result scene");
		// Only the request's arguments are compared, after its name and a space.
		Assert.Equal("get_id=801", game.Request("gachaPage").Substring("gachaPage ".Length));
		// The wallet takes the answer's 15 + 5 = 20, five fewer than the 25 held before the draw.
		Assert.Equal(20, UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value);
		game.Require(() => game.Show().Contains("Btn_Next/Text: NEXT"), 5, "the next button");
		string first = game.Show();
		Assert.Contains("lb_MonsterName: ウンディーネ", first);
		Assert.Contains("NewIcon/Text: NEW", first);

		game.Do("tap GachaResultScene.OnNextResult");
		game.Require(() => game.Show().Contains("lb_MonsterName: クァール"), 5, "the second reward");
		// Only the first reward carries the NEW mark.
		Assert.DoesNotContain("NEW", game.Show());

		game.Do("tap GachaResultScene.OnNextResult");
		game.Require(() => GameFixture.Active<Popup_Gacha_Result>(), 10, "the shop's gacha result popup");
		// The last Next leaves the result scene for GameScene with the shop and its result popup
		// open. The popup lists the two drawn balls, and the stored gacha info is cleared.
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.True(GameFixture.Active<Shop_Menu>());
		Assert.Contains("TitleGetMonster/Text: Get Monster!", game.Show());
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Item_Stage_Clear>().Length);
		Assert.Null(Singletone<UserDataManager>.Instance.Get_Gacha_Info());
	}

	[Fact]
	public void A_draw_the_wallet_cannot_pay_sends_nothing()
	{
		using var game = new GameFixture();
		ToShop(game, 0);

		// Btn_Gacha 1 asks for 50 golden balls, more than the wallet holds. Yes therefore stops at
		// the not-enough message and nothing reaches the server.
		game.Do("tap Item_Gacha.Btn_Gacha 1");
		Assert.Contains("ゴールデンボール50個で11回引きますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		Assert.Contains("ゴールデンボールが足りません。", game.Show());
		Assert.Null(game.Request("gachaPage"));
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void The_draw_rates_list_the_balls_of_the_gachas_groups()
	{
		using var game = new GameFixture();
		ToShop(game, 0);

		game.Do("tap Item_Gacha.Btn_DisCharge_List");
		game.Require(() => GameFixture.Active<Shop_Discharge_List>(), 5, "the draw rates");

		string screen = game.Show();
		// The list has one row for each ball in the gacha's groups, 14 in all, with rates printed
		// to three decimals.
		Assert.Equal(14, UnityEngine.Object.FindObjectsOfType<Item_Shop_Discharge>().Length);
		Assert.Contains("RewardName: バハムート", screen);
		Assert.Contains("Rate: 14.706%", screen);
		Assert.Contains("Rate: 2.941%", screen);
		game.Do("tap Shop_Discharge_List.OnClickBackButton");
		Assert.False(GameFixture.Active<Shop_Discharge_List>());
	}

	[Fact]
	public void An_equipment_draw_beyond_the_inventory_opens_the_full_inventory_popup_and_sends_nothing()
	{
		using var game = new GameFixture();
		// max_equip drops from 50 to 10, so the equipment tab's second draw goes beyond the
		// inventory.
		game.Answer("getLoginPage", System.IO.File.ReadAllText(System.IO.Path.Combine(game.ServerData, "getLoginPage.json"))
			.Replace("\"max_equip\":\"50\"", "\"max_equip\":\"10\""));
		ToShop(game, 1);

		game.Do("tap Item_Gacha.Btn_Gacha 1");

		// The extend popup opens in place of the draw question.
		Assert.True(GameFixture.Active<Popup_Equip_Extend>());
		Assert.False(GameFixture.Active<YesNoPopUp>());
		Assert.Null(game.Request("gachaPage"));
	}

	[Fact]
	public void The_golden_ball_tab_asks_the_age_once_shows_the_legal_texts_and_lists_the_store_products()
	{
		using var game = new GameFixture();
		// With isBirthDayRegister at 0, the golden-ball tab asks for the age before anything else.
		game.Answer("getLoginPage", System.IO.File.ReadAllText(System.IO.Path.Combine(game.ServerData, "getLoginPage.json"))
			.Replace("\"isBirthDayRegister\":\"1\"", "\"isBirthDayRegister\":\"0\""));
		ToShop(game, 2);

		game.Require(() => GameFixture.Active<Popup_Check_Age>(), 5, "the age popup");
		game.Do("type Dropdown_Year 1995");
		game.Do("type Dropdown_Month 7");
		// Do returns the fixture's message for a choice the dropdown lacks, and the month stays at
		// 7.
		Assert.Contains("No option 13 in Dropdown_Month", game.Do("type Dropdown_Month 13"));
		game.Do("click Btn_Ok");
		game.Require(() => GameFixture.Active<Popup_Shop_Info>(), 5, "the first legal text");
		// The month is sent as two digits, so 7 becomes 07.
		Assert.Equal("birthDay=1995-07", game.Request("setBirthDayPage").Substring("setBirthDayPage ".Length));
		game.Do("tap Popup_Shop_Info.OnClickConfirmButton");
		game.Require(() => GameFixture.Active<Popup_Shop_Info>(), 5, "the second legal text");
		game.Do("tap Popup_Shop_Info.OnClickConfirmButton");
		Assert.False(GameFixture.Active<Popup_Shop_Info>());
		// After the second legal text the birthday is read back, and the user now counts as
		// registered.
		Assert.NotNull(game.Request("getBirthDayPage"));
		Assert.True(UserDataManager.User_Regist_Birth);

		string screen = game.Show();
		Assert.Contains("prefab_ui_golden_ball_shop(Clone)/lb_Name: ゴールデンボール5個", screen);
		Assert.Contains("prefab_ui_golden_ball_shop(Clone)/lb_Name: ゴールデンボール35個", screen);
		Assert.Contains("prefab_ui_golden_ball_shop(Clone)/lb_Info: ボーナス+5", screen);
		Assert.Contains("Btn_Buy/lb_Amount: JPY 0", screen);

		// Moving to the item tab and back does not ask for the age again once it is registered.
		game.Do("tap Shop_Menu.Btn_Menu 3");
		game.Do("tap Shop_Menu.Btn_Menu 2");
		Assert.False(GameFixture.Active<Popup_Check_Age>());
		// the charge-limit button asks again
		game.Do("touch 590 190");
		Assert.True(GameFixture.Active<Popup_Check_Age>());
	}

	[Fact]
	public void A_purchase_the_store_does_not_pay_grants_nothing_and_reports_the_failure()
	{
		using var game = new GameFixture();
		ToShop(game, 2);
		game.Require(() => GameFixture.Active<Item_Shop_Item>(), 5, "the products");

		// the second product, 30 and 5 bonus
		game.Do("touch 600 750");
		// The question names 35, the product's 30 plus its bonus 5, while the billing request
		// carries the product id for 30.
		Assert.Contains("35 ゴールデンボールを購入しますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => game.Show().Contains("決済が完了しませんでした。"), 5, "the failure");
		Assert.Equal("pid=bumper.goldenball.30", game.Request("requestBillingPage").Substring("requestBillingPage ".Length));
		// No check follows a payment the store did not make, and the wallet stays at 25.
		Assert.Null(game.Request("checkBillingPage"));
		Assert.Equal(25, UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value);
	}

	[Fact]
	public void Over_the_monthly_limit_of_a_minor_the_purchase_stops_before_the_billing_request()
	{
		using var game = new GameFixture();
		// The user is under the age limit of 16 and has already spent the whole monthly limit of
		// 5000. The notice shows both amounts, and the purchase ends before any billing request.
		game.Answer("getBirthDayPage", "{\"retcode\":\"1\",\"cesaLimitAge\":\"16\",\"birthYearMonth\":\"2012-01\",\"limit\":\"5000\",\"chargeMoneyThisMonth\":\"5000\"}");
		ToShop(game, 2);
		game.Require(() => GameFixture.Active<Item_Shop_Item>(), 5, "the products");

		game.Do("tap Item_Shop_Item.Btn_Buy");
		game.Do("tap YesNoPopUp.OnClickYesButton");
		Assert.Contains("月の上限5000、今月の購入額5000。", game.Show());
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		Assert.Contains("今月の購入上限に達しました。", game.Show());
		Assert.Null(game.Request("requestBillingPage"));
	}

	[Fact]
	public void A_purchase_the_store_pays_sends_the_billing_check_and_grants_the_golden_balls()
	{
		using var game = new GameFixture();
		game.Answer("checkBillingPage", "{\"retcode\":\"1\",\"error_code\":\"\",\"pid\":\"bumper.goldenball.5\",\"golden_ball\":\"25\",\"bonus_golden_ball\":\"5\"}");
		ToShop(game, 2);
		game.Require(() => GameFixture.Active<Item_Shop_Item>(), 5, "the products");
		// The flag is set only once the products are listed, and Dispose puts it back.
		Store.TestOnly_AnswerPaid = true;

		game.Do("tap Item_Shop_Item.Btn_Buy");
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => game.Show().Contains("を手に入れました。"), 5, "the purchase");
		// The check carries the product id, bridgeTransId and an order id made of "TEST." followed
		// by digits.
		Assert.Matches("^pid=bumper.goldenball.5 bridgeTransId=1 order_id=TEST.[0-9]+$", game.Request("checkBillingPage").Substring("checkBillingPage ".Length));
		// The wallet takes the check answer's 25 + 5 = 30.
		Assert.Equal(30, UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value);
	}

	[Fact]
	public void The_item_tab_buys_an_item_for_coins_and_the_legal_texts_open()
	{
		using var game = new GameFixture();
		ToShop(game, 3);
		Assert.Contains("prefab_ui_item_shop(Clone)/lb_Name: パワーポーション", game.Show());

		// the third item
		game.Do("touch 600 620");
		Assert.Contains("パワーポーションを購入しますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => game.Show().Contains("パワーポーションを手に入れました。"), 5, "the purchase");
		Assert.Equal("buy_item_id=703", game.Request("buyStorePage").Substring("buyStorePage ".Length));
		Assert.Equal(3, UserDataManager.UseItemInfos.GetData(10, 601));

		// Closing the purchase notice lets the settlement button be clicked, and that opens its
		// legal text.
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");
		game.Do("click Btn_AccountSettlement");
		game.Require(() => GameFixture.Active<Popup_Shop_Info>(), 5, "the legal text");
		Assert.Contains("Content/lb_Text: ", game.Show());
	}
}
