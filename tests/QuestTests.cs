/*
 * Walks the quest screens from the lobby: the single quest's zone and stage lists with their
 * missions, event quests, the helper list built from friends, and the party choice that starts the
 * battle. ToSingleQuestStages, ToHelpers and ToParty each call the one before and add a step, so a
 * test can start at any depth. Some tests change a packet's answer with game.Answer first, which
 * has to happen before the boot or step that requests that packet. The start tests check the
 * packets sent and the values kept in UserDataManager and InGameDataManager once InGameScene has
 * loaded.
 */
using UnityEngine.SceneManagement;
using Xunit;

// Quest menu, zone and stage select, event quests, helper and party select up to the battle's start
public class QuestTests
{
	static void ToSingleQuestStages(GameFixture game)
	{
		game.BootToLobby();
		game.Do("tap Pnl_Middle.OnClickQuestButton");
		game.Require(() => GameFixture.Active<ZoneListItem>(), 5, "the zone list");
		game.Do("tap ZoneListItem.OnClickZoneItem");
		game.Require(() => GameFixture.Active<StageListItem>(), 5, "the stages");
	}

	static void ToHelpers(GameFixture game)
	{
		ToSingleQuestStages(game);
		game.Do("tap StageListItem.OnClickStageItem");
		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
	}

	// the helper is chosen by a touch on its row (the list stacks them from the top: Alice, 10002, then Bob, 10003)
	static void ToParty(GameFixture game)
	{
		ToHelpers(game);
		game.Do("touch 500 765");
		game.Require(() => GameFixture.Active<Item_QuestParty>(), 10, "the decks");
	}

	[Fact]
	public void Quest_menu_opens_single_quest_with_the_zone_its_stages_and_their_missions()
	{
		using var game = new GameFixture();
		game.BootToLobby();

		// Sets the quest state directly rather than through a lobby button; menu entry 0 is single
		// quest.
		game.Do("tap GameSceneController.SetState prefab_ui_quest");
		game.Require(() => GameFixture.Active<Quest_Menu>(), 5, "the quest menu");
		game.Do("tap Quest_Menu.Btn_Menu 0");
		game.Require(() => GameFixture.Active<ZoneListItem>(), 5, "the zone list");
		game.Do("tap ZoneListItem.OnClickZoneItem");
		game.Require(() => GameFixture.Active<StageListItem>(), 5, "the stages");

		string screen = game.Show();
		Assert.Contains("_zoneIdLabel: 緑の森", screen);
		// The zone's clear count reads 2/6, and the first stage shows its high score.
		Assert.Contains("_clearCountLabel: 2/6", screen);
		Assert.Contains("_stageIdLabel: 森の門", screen);
		Assert.Contains("HighScore: Score:4200", screen);
		Assert.Contains("_stageIdLabel: 深い森", screen);

		game.Do("tap StageListItem.OnClickStageDetailButton");
		game.Require(() => GameFixture.Active<StageMissionPopUp>(), 5, "the stage missions");
		Assert.Contains("StageMissionPopUp(Clone)/Mission_3/Title: 6,000", game.Show());

		game.Do("tap StageMissionPopUp.OnClickConfirmButton");
		game.Do("tap ZoneListItem.OnClickZoneDetailButton");
		game.Require(() => GameFixture.Active<ZoneMissionPopUp>(), 5, "the zone missions");
		// The stage missions were confirmed away before the zone missions opened, so only one
		// mission popup is active.
		Assert.False(GameFixture.Active<StageMissionPopUp>());
	}

	[Fact]
	public void A_stage_after_an_uncleared_stage_is_not_listed()
	{
		using var game = new GameFixture();

		ToSingleQuestStages(game);

		string screen = game.Show();
		Assert.Contains("深い森", screen);
		// Only the stages up to the first uncleared one are listed; the stage after it is left
		// out.
		Assert.DoesNotContain("古木のうろ", screen);
	}

	[Fact]
	public void Event_quest_lists_the_event_zone_and_its_stage_with_the_time_left()
	{
		using var game = new GameFixture();
		game.BootToLobby();

		game.Do("tap GameSceneController.SetState prefab_ui_quest");
		game.Do("tap Quest_Menu.Btn_Menu 3");
		game.Require(() => GameFixture.Active<Event_ZoneListItem>(), 5, "the event zones");
		game.Do("tap Event_ZoneListItem.OnClickZoneItem");
		game.Require(() => GameFixture.Active<Event_StageListItem>(), 5, "the event stages");

		string screen = game.Show();
		Assert.Contains("_zoneNameLabel: イベントゾーン", screen);
		Assert.Contains("_stageNameLabel: イベント：ガーゴイルの巣", screen);
		Assert.Contains("_eventtime: 残り", screen);
	}

	[Fact]
	public void An_ended_event_is_not_listed()
	{
		using var game = new GameFixture();
		string ended = "\"end_time\":\"2020-12-31 23:59:59\"";
		foreach (string packet in new[] { "getStaticGameDataPage", "getTotalLobbyCallPage" })
			game.Answer(packet, File.ReadAllText(Path.Combine(game.ServerData, packet + ".json")).Replace("\"end_time\":\"2030-12-31 23:59:59\"", ended));
		game.BootToLobby();

		game.Do("tap Pnl_Middle.OnClickEventQuestButton 0");
		game.Require(() => GameFixture.Active<EventQuest>(), 5, "the event quest");

		// The event quest screen opens, but no zone row appears within 1, so the ended event is
		// not listed.
		Assert.False(game.WaitFor(() => GameFixture.Active<Event_ZoneListItem>(), 1));
	}

	[Fact]
	public void Choosing_a_stage_lists_the_friends_balls_as_helpers()
	{
		using var game = new GameFixture();

		ToHelpers(game);

		// The helper list is fetched with type=4 and has one row per friend, each named by the
		// friend's idx.
		Assert.Equal("getFriendListPage type=4", game.Request("getFriendListPage"));
		string screen = game.Show();
		Assert.Contains("prefab_ui_quest_helper(Clone)/Grp_top/Title: 助っ人", screen);
		Assert.Contains("_stageNameLabel: 森の門", screen);
		Assert.Contains("prefab_ui_item_quest_helper_10002/Friend_ID: Alice", screen);
		Assert.Contains("prefab_ui_item_quest_helper_10003/Friend_ID: Bob", screen);
	}

	[Fact]
	public void A_helper_still_resting_shows_the_time_left_until_it_is_free()
	{
		using var game = new GameFixture();
		string friends = System.IO.File.ReadAllText(System.IO.Path.Combine(game.ServerData, "getFriendListPage.json"));
		// The friend list answer gets a later time, so the first friend is still resting when
		// listed; after 2 more, the cool-time label's leading field reads 29.
		game.Answer("getFriendListPage", friends.Replace("2026-12-09 12:00:00", "2026-12-10 12:30:00"));
		ToHelpers(game);

		game.Do("wait 2");
		Assert.Contains("prefab_ui_item_quest_helper_10002/Friend_Cool_Time: 29:", game.Show());
	}

	[Fact]
	public void Touching_the_second_helpers_row_chooses_that_helper()
	{
		using var game = new GameFixture();
		ToHelpers(game);

		game.Do("touch 500 765");

		game.Require(() => GameFixture.Active<Item_QuestParty>(), 10, "the decks");
		// Choosing the second row asks for that friend's details by idx 10003.
		Assert.Equal("getFriendInfoPage findType=2 friendIdx=10003", game.Request("getFriendInfoPage"));
	}

	// the views' buttons call their screens' handlers: the quest menu's with its index, a row's on the row clicked
	[Fact]
	public void Quest_buttons_clicked_by_name_run_their_screens_handlers_with_the_views_arguments()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		game.Do("tap GameSceneController.SetState prefab_ui_quest");

		game.Do("click Btn_Event");
		game.Require(() => GameFixture.Active<Event_ZoneListItem>(), 5, "the event zones");
		game.Do("click Btn_Back");
		game.Do("click Btn_Single");
		game.Require(() => GameFixture.Active<ZoneListItem>(), 5, "the zone list");
		// A row click passes its position as the argument: zone 1, then stage 2, which opens the
		// helpers for the second stage.
		game.Do("click prefab_ui_item_ZoneList(Clone) 1");
		game.Require(() => GameFixture.Active<StageListItem>(), 5, "the stages");
		game.Do("click prefab_ui_item_StageList(Clone) 2");

		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
		Assert.Contains("Item_Stage_Info/_stageNameLabel: 深い森", game.Show());
	}

	[Fact]
	public void Start_sends_the_chosen_stage_helper_and_deck_and_loads_InGameScene()
	{
		using var game = new GameFixture();
		ToParty(game);

		// Moving right once selects deck 2, which the start packet sends as select_deck_idx=2.
		game.Do("tap List_ScrollNDrag.Move_Right");
		game.Do("tap Quest_Select_Party.Btn_Start");
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene", 10, "the battle");

		Assert.Equal("setLastUserPage friendIdx=10003 ball_id=102", game.Request("setLastUserPage"));
		Assert.Equal("gameStartPage stage_id=1 friend_idx=10003 select_deck_idx=2", game.Request("gameStartPage"));
		// Once the battle scene has loaded, UserDataManager holds the new game key and stamina,
		// and InGameDataManager holds the stage, deck and helper ball.
		Assert.Equal("gamekey-10001-1", UserDataManager.GameKey.Value);
		Assert.Equal(25, UserDataManager.Stemina.Value);
		Assert.Equal(1, InGameDataManager.Instance.StageId);
		Assert.Equal(2, InGameDataManager.Instance.PartyIndex);
		Assert.Equal(102, InGameDataManager.Instance.HelperBallInfo.ball_id);
	}

	[Fact]
	public void A_deck_with_an_empty_slot_does_not_start()
	{
		using var game = new GameFixture();
		ToParty(game);

		// deck 3 holds one ball
		game.Do("tap List_ScrollNDrag.Move_Right");
		game.Do("tap List_ScrollNDrag.Move_Right");
		// The empty-slot check happens before any packet, so not even setLastUserPage is sent.
		game.Do("tap Quest_Select_Party.Btn_Start");

		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 5, "the empty-slot message");
		Assert.Contains("パーティーに空きがあります。", game.Show());
		Assert.Null(game.Request("setLastUserPage"));
	}

	[Fact]
	public void Without_the_stamina_the_server_refuses_and_the_battle_does_not_start()
	{
		using var game = new GameFixture();
		// The start answer becomes a bare retcode of -105, which the test expects to be refused
		// with the stamina message.
		game.Answer("gameStartPage", "{\"retcode\":\"-105\"}");
		ToParty(game);

		game.Do("tap Quest_Select_Party.Btn_Start");

		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 5, "the lack-of-stamina message");
		Assert.Contains("スタミナが足りません。", game.Show());
		// The refusal keeps GameScene loaded and the party screen open.
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.True(GameFixture.Active<Quest_Select_Party>());
	}
}
