/*
 * Covers the upgrade screens: the menu, V-Booster, ball level-up, awakening, limit-break,
 * equipment and skill upgrade. Each test builds its own GameFixture and may first replace a server
 * answer, either by editing the data set's login JSON through Login, Ball and Material, or by
 * giving a literal JSON answer. It then reaches a screen through ToMenu, ToVBooster or
 * ToBallUpgrade and acts with taps, touches and drags at fixed screen points. It checks the Show()
 * dump, the logged request line and UserDataManager's state. The drags rely on the list orders and
 * coordinates given in the comments, so a change in layout or order moves them onto other balls.
 */
using System.Text.Json.Nodes;
using Xunit;

// The upgrade menu, V-Booster, ball level-up, awakening, limit-break, equipment and skill upgrade
public class UpgradeTests : System.IDisposable
{
	/// <summary>
	/// Holds the setting as it was before the constructor changed it, so Dispose can put it back.
	/// BumperSettings is a shared instance that later tests also read.
	/// </summary>
	readonly bool _disableTutorial;

	// the V-Booster's tutorial is not what these tests are about
	public UpgradeTests()
	{
		_disableTutorial = BumperSettings.GetInstance().DisableTutorial;
		BumperSettings.GetInstance().DisableTutorial = true;
	}

	public void Dispose()
	{
		BumperSettings.GetInstance().DisableTutorial = _disableTutorial;
	}

	// the login answer of the server's data set, changed for this test
	static void Login(GameFixture game, System.Action<JsonNode> edit)
	{
		// Login reads the data set's own getLoginPage.json and lets the edit change the parsed
		// tree in place. It then registers the serialized result as the answer to getLoginPage.
		// The tests call it before ToMenu or ToVBooster, which boot to the lobby.
		string file = System.IO.Path.Combine(game.ServerData, "getLoginPage.json");
		JsonNode login = JsonNode.Parse(System.IO.File.ReadAllText(file));
		edit(login);
		game.Answer("getLoginPage", login.ToJsonString());
	}

	static JsonNode Ball(JsonNode login, int key)
	{
		// The keys are compared as strings because the data set stores them as strings. With no
		// match the method gives null, and the callers index it straight away, so the key must
		// exist.
		foreach (JsonNode ball in login["tbl_user_ball"].AsArray())
			if ((string)ball["ball_key"] == key.ToString()) return ball;
		return null;
	}

	static void Material(JsonNode login, int id, int amount)
	{
		// The amount is set on every entry with that id. An id absent from the data set is not
		// added, so the edit then changes nothing.
		foreach (JsonNode victim in login["tbl_user_victim"].AsArray())
			if ((string)victim["victim_id"] == id.ToString()) victim["amount"] = amount.ToString();
	}

	static void ToMenu(GameFixture game, int index)
	{
		game.BootToLobby();
		game.Do("tap Pnl_MainBtn.OnClickUpgradeButton");
		game.Require(() => GameFixture.Active<Upgrade_Menu>(), 5, "the upgrade menu");
		// The index picks the screen, as the tests use it: 1 equipment, 2 skill, 3 awakening, 4
		// limit-break.
		game.Do("tap Upgrade_Menu.Btn_Menu " + index);
	}

	// the menu's V-Booster button, then a ball picked on the select screen (from (135, 600), 150 apart, four a row, newest
	// first: balls 6, 5, 4, 3, then 2, 1; ball 1 is クァール Lv.3)
	static void ToVBooster(GameFixture game, string ball = "touch 285 450")
	{
		game.BootToLobby();
		game.Do("tap Pnl_MainBtn.OnClickUpgradeButton");
		game.Require(() => GameFixture.Active<Upgrade_Menu>(), 5, "the upgrade menu");
		game.Do("click Btn_VBooster");
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");
		game.Do(ball);
		game.Require(() => GameFixture.Active<Upgrade_Material>(), 5, "the V-Booster");
	}

	static void ToBallUpgrade(GameFixture game)
	{
		game.BootToLobby();
		// Ball level-up is reached through SetState, not through a menu button.
		game.Do("tap GameSceneController.SetState prefab_ui_ball_upgrade");
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");
	}

	// the balls list from (135, 400) in steps of 150 px, four a row (the next row at 250); the target slot is at (160, 1000),
	// the material slots from (120, 800) in steps of 120
	const string FIRST_TO_TARGET = "drag 135 400 160 1000";
	// the awakening list is newest first: ball 5 is the second
	const string AWAKE_BALL_TO_TARGET = "drag 285 400 160 1000";
	// the limit-break list keeps the login's order: ball 6 is the sixth
	const string LIMIT_BREAK_BALL_TO_TARGET = "drag 285 250 160 1000";

	[Fact]
	public void Upgrade_menu_buttons_open_equipment_skill_awakening_and_limit_break()
	{
		using var game = new GameFixture();
		ToMenu(game, 1);
		game.Require(() => GameFixture.Active<Upgrade_Equip>(), 5, "the equipment upgrade");
		game.Do("tap Upgrade_Equip.OnClickCloseButton");
		game.Require(() => GameFixture.Active<Upgrade_Menu>(), 5, "the upgrade menu again");

		// The equipment screen's close button returns to the menu, as the Require above checks.
		// The later screens are opened right after their close.
		game.Do("tap Upgrade_Menu.Btn_Menu 2");
		game.Require(() => GameFixture.Active<Upgrade_Skill>(), 5, "the skill upgrade");
		game.Do("tap Upgrade_Skill.OnClickCloseButton");
		game.Do("tap Upgrade_Menu.Btn_Menu 3");
		game.Require(() => GameFixture.Active<Upgrade_Awake>(), 5, "the awakening");
		game.Do("tap Upgrade_Awake.OnClickCloseButton");
		game.Do("tap Upgrade_Menu.Btn_Menu 4");
		game.Require(() => GameFixture.Active<Upgrade_Limetless>(), 5, "the limit-break");
		// Opening limit-break leaves awakening closed, so only one upgrade screen is active at a
		// time.
		Assert.False(GameFixture.Active<Upgrade_Awake>());
	}

	[Fact]
	public void The_V_Booster_button_leads_through_the_ball_select_to_the_boost_screen_of_the_chosen_ball()
	{
		using var game = new GameFixture();
		ToVBooster(game, "touch 135 450");

		string screen = game.Show();
		Assert.Contains("MonsterName: ウンディーネ", screen);
		Assert.Contains("Status/Value_Attack: 155", screen);
	}

	[Fact]
	public void V_Booster_turns_the_carousel_to_attack_confirms_and_boosts_it()
	{
		using var game = new GameFixture();
		// This answer sets the results of the boost: attack boost level 1, 4500 coins left and the
		// remaining materials.
		game.Answer("getVBoostPage", "{\"retcode\":\"1\",\"boost_level\":\"1\",\"coin\":\"4500\",\"victim_list\":[{\"victim_id\":\"501\",\"amount\":\"3\"},{\"victim_id\":\"502\",\"amount\":\"2\"}],"
			+ "\"boost_ball_info\":{\"ball_key\":\"1\",\"BoostLevel_HP\":\"1\",\"BoostLevel_Attack\":\"1\",\"BoostLevel_Defence\":\"0\",\"BoostLevel_Tech\":\"0\",\"BoostLevel_Luck\":\"0\"}}");
		ToVBooster(game);
		string screen = game.Show();
		Assert.Contains("MonsterName: クァール", screen);
		Assert.Contains("Portraits/HP/BoostLevel: Lv.1/3", screen);
		Assert.Contains("Status/Value_Attack: 130", screen);

		// a drag of 240 px turns the five stats a fifth of the way round: attack comes to the front
		game.Do("drag 360 700 120 700");
		game.Do("wait 2");
		game.Do("click BoostSelect");
		screen = game.Show();
		Assert.Contains("ConfirmGroup/Text_Confirm: 攻撃力が<color=#0DFF0EFF>+2</color>上昇します", screen);
		Assert.Contains("ConfirmGroup/Text_Cost: 500", screen);

		game.Do("click Boost");
		game.Require(() => GameFixture.Active<Popup_Confirm_Ball_Boost>(), 5, "the boost confirm");
		Assert.Contains("ConfirmMessage: 攻撃力を<color=#0DFF0EFF>+2</color>ブーストしますか？", game.Show());
		game.Do("tap Popup_Confirm_Ball_Boost.OnClickYesButton");

		// The request carries the ball's id, 101, not its key, 1.
		Assert.Equal("getVBoostPage ball_id=101 boost_type=1", game.Request("getVBoostPage"));
		game.Require(() => game.Show().Contains("Status/Value_Attack: 132"), 5, "the boosted attack");
		// The level shown comes from BoostLevel_Attack in the answer, not from a level worked out
		// on the client.
		Assert.Contains("ConfirmGroup/Text_CurrentLevel: Lv.1", game.Show());
		// The coins are taken from the answer's coin field.
		Assert.Equal(4500, UserDataManager.Coin.Value);
	}

	[Fact]
	public void V_Booster_without_the_materials_opens_no_confirm()
	{
		using var game = new GameFixture();
		// Material 501 is left at 1, too few for the boost. The check runs before any confirm
		// popup, so nothing is asked.
		Login(game, login => Material(login, 501, 1));
		ToVBooster(game);
		game.Do("click BoostSelect");
		game.Do("click Boost");

		Assert.Contains("素材が足りません。", game.Show());
		Assert.False(GameFixture.Active<Popup_Confirm_Ball_Boost>());
	}

	[Fact]
	public void V_Booster_without_the_coins_opens_no_confirm()
	{
		using var game = new GameFixture();
		Login(game, login => login["coin"] = "100");
		ToVBooster(game);
		game.Do("click BoostSelect");
		game.Do("click Boost");

		Assert.Contains("コインが足りません。", game.Show());
		Assert.False(GameFixture.Active<Popup_Confirm_Ball_Boost>());
	}

	[Fact]
	public void V_Booster_offers_no_boost_for_a_stat_at_its_maximum()
	{
		using var game = new GameFixture();
		// The HP boost is raised to 3, the maximum of the Lv.1/3 shown earlier, so HP gets no
		// select button while Attack keeps its own.
		Login(game, login => Ball(login, 1)["BoostLevel_HP"] = "3");
		ToVBooster(game);

		string screen = game.Show();
		Assert.Contains("Portraits/HP/BoostMax: レベル最大", screen);
		Assert.DoesNotContain("Portraits/HP/BoostSelect", screen);
		Assert.Contains("Portraits/Attack/BoostSelect/TextBoost: Vブースト", screen);
	}

	[Fact]
	public void Ball_level_up_shows_the_exp_a_material_ball_gives_and_its_coin_price()
	{
		using var game = new GameFixture();
		ToBallUpgrade(game);

		game.Do(FIRST_TO_TARGET);
		// The fourth ball of the first row is ball 4. It is dragged onto material slot 0, whose x
		// range begins at 120.
		game.Do("drag 585 400 135 800");
		string screen = game.Show();
		Assert.Contains("Upgrade_Drop/character_0001/", screen);
		Assert.Contains("Material_Slot_0/character_0004/", screen);
		Assert.Contains("Cur_Level: 3", screen);
		Assert.Contains("Text_Exp: 6250 / 450", screen);

		game.Do("tap Upgrade_Ball.Btn_Upgrade");
		// The price is asked before any request is sent.
		Assert.Contains("6000コインで強化しますか？", game.Show());
	}

	[Fact]
	public void Ball_level_up_refuses_a_ball_at_its_maximum_level()
	{
		using var game = new GameFixture();
		ToBallUpgrade(game);

		// listed 1, 2, 3, 4, then 5, 6: ball 5 is クァール at its maximum level (30)
		game.Do("drag 135 250 160 1000");
		string screen = game.Show();
		Assert.Contains("このボールは最大レベルです。", screen);
		Assert.DoesNotContain("Upgrade_Drop/character_0005/", screen);
		// The refused ball leaves the target slot empty, so the shown level stays 0.
		Assert.Contains("Cur_Level: 0", screen);
	}

	[Fact]
	public void Awakening_sends_type_2_and_the_ball_becomes_its_awakened_form()
	{
		using var game = new GameFixture();
		ToMenu(game, 3);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// listed 6, 5, 4, 3, then 2, 1: ball 6 (クァール at its maximum level, limit not broken) can't awaken yet; ball 5
		// (クァール 101, in no party, at its maximum level and limit) awakens into 103
		game.Do(FIRST_TO_TARGET);
		// The first drag puts nothing in the awakening slot.
		Assert.DoesNotContain("Awake_Slot/character_0000/", game.Show());
		game.Do(AWAKE_BALL_TO_TARGET);
		Assert.Contains("Awake_Slot/character_0000/", game.Show());
		game.Do("tap Upgrade_Awake.Btn_Start_Awake");
		game.Require(() => GameFixture.Active<Popup_Upgrade_Ball>(), 5, "the awakening's materials");
		Assert.Contains("upgrade_msg: 1000コインで覚醒しますか？", game.Show());
		game.Do("tap Popup_Upgrade_Ball.OnClickYesButton");

		// Awakening and limit-break share ballSynthesisPage and differ only in synthesis_type, 2
		// here and 1 for limit-break.
		Assert.Equal("ballSynthesisPage ball_id=101 synthesis_type=2", game.Request("ballSynthesisPage"));
		// The Require waits for the ball id of record 5 to change to 103, then waits for the list
		// to show that ball can't awaken again.
		game.Require(() => UserDataManager.MonsterInfos.GetData(5).Ball_Data.ball_id == 103, 10, "the awakened ball");
		game.Require(() => game.Show().Contains("character_0005/obj_disable/disable_text: このボールは覚醒できません。"), 10, "the list again");
	}

	[Fact]
	public void Awakening_does_not_take_a_ball_that_is_on_an_adventure()
	{
		using var game = new GameFixture();
		// is_adventure "y" makes the list mark ball 5 as away, and the drag leaves the slot empty.
		Login(game, login => Ball(login, 5)["is_adventure"] = "y");
		ToMenu(game, 3);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// ball 5 could awaken, but it is away on an adventure
		Assert.Contains("character_0005/obj_disable/disable_text: 探検", game.Show());
		game.Do(AWAKE_BALL_TO_TARGET);
		Assert.DoesNotContain("Awake_Slot/character_0000/", game.Show());
	}

	[Fact]
	public void Awakening_without_the_materials_keeps_the_popup_and_sends_nothing()
	{
		using var game = new GameFixture();
		// With material 503 at 0, Yes shows the shortfall but the popup stays open and nothing is
		// sent.
		Login(game, login => Material(login, 503, 0));
		ToMenu(game, 3);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		game.Do(AWAKE_BALL_TO_TARGET);
		game.Do("tap Upgrade_Awake.Btn_Start_Awake");
		game.Do("tap Popup_Upgrade_Ball.OnClickYesButton");

		Assert.Contains("素材が足りません。", game.Show());
		Assert.True(GameFixture.Active<Popup_Upgrade_Ball>());
		Assert.Null(game.Request("ballSynthesisPage"));
	}

	[Fact]
	public void Limit_break_sends_type_1_and_the_ball_shows_plus_one()
	{
		using var game = new GameFixture();
		ToMenu(game, 4);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// listed 1, 2, 3, 4, then 5, 6: ball 1 (Lv.3) lacks the level, ball 5 is at its limit; ball 6 (クァール Lv.30, +0) is taken
		game.Do(FIRST_TO_TARGET);
		Assert.DoesNotContain("Upgrade_Drop/character_0001/", game.Show());
		game.Do(LIMIT_BREAK_BALL_TO_TARGET);
		string screen = game.Show();
		Assert.Contains("cur_limite: +0", screen);
		Assert.Contains("next_limite: +1", screen);
		// The material slot shows 5 held over 2.
		Assert.Contains("Material_Slot_0/material_0501/obj_back/Lb_Count: <size=20>X</size><color=#00ff00>5</color>/2", screen);

		game.Do("tap Upgrade_Limetless.Btn_Start_Limitless");
		Assert.Contains("500コインで限界突破しますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		// The same ball id, 101, is sent for limit-break.
		Assert.Equal("ballSynthesisPage ball_id=101 synthesis_type=1", game.Request("ballSynthesisPage"));
		game.Require(() => game.Show().Contains("限界突破成功！"), 5, "the success");
		Assert.Contains("character_0006/lbl_limite: +1", game.Show());
		// The new value is read back from the ball's own record, and the list label shows +1 too.
		Assert.Equal(1, UserDataManager.MonsterInfos.GetData(6).limit_breakthrough.Value);
	}

	[Fact]
	public void Limit_break_without_the_materials_names_the_missing_one()
	{
		using var game = new GameFixture();
		// With material 501 at 1, below the 2 asked for, the refusal names that material and no
		// question opens.
		Login(game, login => Material(login, 501, 1));
		ToMenu(game, 4);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		game.Do(LIMIT_BREAK_BALL_TO_TARGET);
		game.Do("tap Upgrade_Limetless.Btn_Start_Limitless");

		Assert.Contains("火のカードが足りません。", game.Show());
		Assert.False(GameFixture.Active<YesNoPopUp>());
	}

	[Fact]
	public void Limit_break_without_the_coins_offers_the_shop()
	{
		using var game = new GameFixture();
		Login(game, login => login["coin"] = "100");
		ToMenu(game, 4);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		game.Do(LIMIT_BREAK_BALL_TO_TARGET);
		game.Do("tap Upgrade_Limetless.Btn_Start_Limitless");
		Assert.Contains("コインが足りません。", game.Show());
		// Without coins the yes/no question leads to the shop, not to a synthesis request.
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => GameFixture.Active<Shop_Menu>(), 5, "the shop");
		Assert.Null(game.Request("ballSynthesisPage"));
	}

	[Fact]
	public void Equipment_upgrade_sends_the_target_and_its_material()
	{
		using var game = new GameFixture();
		ToMenu(game, 1);
		game.Require(() => GameFixture.Active<Item_Equip>(), 5, "the equipment");

		// listed 5003, 5002, 5001: 5003 is the target, 5002 (an armour: exp 30 x level 1 / 2, 300 coins) its material
		game.Do(FIRST_TO_TARGET);
		game.Do("drag 285 400 135 800");
		string screen = game.Show();
		Assert.Contains("Upgrade_Drop/equip_5003/", screen);
		Assert.Contains("Material_Slot_0/equip_5002/", screen);
		Assert.Contains("Text_Exp: 15 / 50", screen);

		game.Do("tap Upgrade_Equip.Btn_Upgrade");
		Assert.Contains("300コインで強化しますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		// The request holds the target's code and key, its attribute, and parallel lists of the
		// material keys and material codes.
		Assert.Equal("upgradeEquipmentPage equip_code_id=303 equip_idx=5003 equip_idx_attribute=2 equip_key_list=5002 equip_code_id_list=302",
			game.Request("upgradeEquipmentPage"));
		game.Require(() => game.Show().Contains("強化成功！"), 5, "the success");
		Assert.Equal(3, UserDataManager.ItemInfos.GetData(5003).Level.Value);
		// The used material is gone from the item data.
		Assert.Null(UserDataManager.ItemInfos.GetData(5002));
	}

	[Fact]
	public void Equipment_upgrade_takes_no_equipment_at_its_maximum_level()
	{
		using var game = new GameFixture();
		Login(game, login => {
			// Equipment 5003 is set to level 20, so the first drag is refused and the target slot
			// stays empty.
			foreach (JsonNode equip in login["tbl_equip"].AsArray())
				if ((string)equip["equip_key"] == "5003") equip["level"] = "20";
		});
		ToMenu(game, 1);
		game.Require(() => GameFixture.Active<Item_Equip>(), 5, "the equipment");

		game.Do(FIRST_TO_TARGET);
		string screen = game.Show();
		Assert.DoesNotContain("Upgrade_Drop/equip_5003/", screen);
		Assert.Contains("Cur_Level: 0", screen);
	}

	[Fact]
	public void Equipment_upgrade_without_the_coins_sends_nothing()
	{
		using var game = new GameFixture();
		Login(game, login => login["coin"] = "100");
		ToMenu(game, 1);
		game.Require(() => GameFixture.Active<Item_Equip>(), 5, "the equipment");

		game.Do(FIRST_TO_TARGET);
		game.Do("drag 285 400 135 800");
		game.Do("tap Upgrade_Equip.Btn_Upgrade");
		// Yes is tapped, but the coin check shows its message and sends no request.
		game.Do("tap YesNoPopUp.OnClickYesButton");

		Assert.Contains("コインが足りません。", game.Show());
		Assert.Null(game.Request("upgradeEquipmentPage"));
	}

	[Fact]
	public void Skill_upgrade_raises_the_skill_level_and_shows_the_result()
	{
		using var game = new GameFixture();
		// This answer gives the new skill level, 2, and the coins left, 4700, which the last two
		// asserts read back.
		game.Answer("strengtheningSkillsPage", "{\"retcode\":\"1\",\"retSkill_level\":\"2\",\"retCoin\":\"4700\",\"retMonpinPoint\":\"100\"}");
		ToMenu(game, 2);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// listed 6, 5, 4, 3, then 2, 1: ball 4 (クァール, skill level 1) is the third
		game.Do("touch 435 400");
		string screen = game.Show();
		Assert.Contains("Character_Name: クァール", screen);
		Assert.Contains("Upgrade_price: 300", screen);
		Assert.Contains("SkillBefore: 100%", screen);
		Assert.Contains("SkillAfter: 120%", screen);

		game.Do("tap Upgrade_Skill.Btn_Upgrade");
		game.Require(() => GameFixture.Active<Popup_Sell>(), 5, "the upgrade confirm");
		game.Do("tap Popup_Sell.Btn_Yes");

		Assert.Equal("strengtheningSkillsPage ball_id=101", game.Request("strengtheningSkillsPage"));
		game.Require(() => GameFixture.Active<popup_skill_Upgrade>(), 5, "the result");
		screen = game.Show();
		Assert.Contains("_AfterLevel: Lv.2", screen);
		Assert.Contains("_AfterEffect: 120%", screen);
		Assert.Equal(2, UserDataManager.MonsterInfos.GetData(4).skill_level.Value);
		Assert.Equal(4700, UserDataManager.Coin.Value);
	}

	[Fact]
	public void Skill_upgrade_refuses_a_skill_at_its_maximum_level()
	{
		using var game = new GameFixture();
		// A skill level of 5 is this skill's maximum, so the upgrade is refused before the confirm
		// opens.
		Login(game, login => Ball(login, 4)["skill_level"] = "5");
		ToMenu(game, 2);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		game.Do("touch 435 400");
		game.Do("tap Upgrade_Skill.Btn_Upgrade");

		Assert.Contains("このボールは最大レベルです。", game.Show());
		Assert.False(GameFixture.Active<Popup_Sell>());
	}

	[Fact]
	public void Skill_upgrade_of_a_ball_at_its_maximum_after_another_shows_no_price()
	{
		using var game = new GameFixture();
		Login(game, login => Ball(login, 4)["skill_level"] = "5");
		ToMenu(game, 2);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// ball 6 first, then ball 4, whose skill is at its maximum
		game.Do("touch 135 400");
		Assert.Contains("Upgrade_price: 300", game.Show());
		game.Do("touch 435 400");

		string screen = game.Show();
		Assert.Contains("SkillBefore: MAX", screen);
		// Picking a ball whose skill is at its maximum clears the price left over from the ball
		// picked before it.
		Assert.DoesNotContain("Upgrade_price: 300", screen);
	}

	[Fact]
	public void Skill_upgrade_without_the_coins_opens_no_confirm()
	{
		using var game = new GameFixture();
		Login(game, login => login["coin"] = "100");
		ToMenu(game, 2);
		game.Require(() => GameFixture.Active<Item_Character>(), 5, "the balls");

		// (135, 400) picks ball 6. With only 100 coins, its price of 300 cannot be met.
		game.Do("touch 135 400");
		game.Do("tap Upgrade_Skill.Btn_Upgrade");

		Assert.Contains("コインが足りません。", game.Show());
		Assert.False(GameFixture.Active<Popup_Sell>());
	}
}
