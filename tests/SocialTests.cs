/*
 * Walks the lobby's social screens through the GameFixture: the friend list, friend requests,
 * search and profile, the mailbox, missions, exploration, the ball book and the serial codes. Each
 * test boots to the lobby, often through ToFriendMenu or ToExploreList, and acts with taps,
 * touches, drags and typed text. It then checks the text from Show, the requests recorded by the
 * stubbed server and the values in UserDataManager. Server answers are replaced with Answer before
 * the boot, and the constructor and Dispose keep the tutorial off during each test and restore the
 * shared setting afterwards.
 */
using UnityEngine;
using Xunit;

// Friends, profile and nickname, mailbox, missions, exploration, ball book and serial code
public class SocialTests : System.IDisposable
{
	/// <summary>
	/// The setting as it was before the test, put back by Dispose.
	/// </summary>
	readonly bool _disableTutorial;

	// the mailbox and missions screens boot the tutorial of a user who has not begun it; not what these tests are about
	public SocialTests()
	{
		_disableTutorial = BumperSettings.GetInstance().DisableTutorial;
		BumperSettings.GetInstance().DisableTutorial = true;
	}

	public void Dispose()
	{
		BumperSettings.GetInstance().DisableTutorial = _disableTutorial;
	}

	/// <summary>
	/// The menu is the friend menu index. The tests use 0 for the profile, 1 for the friend list, 2
	/// for the search and 3 for the requests.
	/// </summary>
	static void ToFriendMenu(GameFixture game, int menu)
	{
		game.BootToLobby();
		game.Do("tap Pnl_MainBtn.OnClickFriendButton");
		game.Require(() => GameFixture.Active<Friend_Menu>(), 5, "the friend menu");
		game.Do("tap Friend_Menu.Btn_Menu " + menu);
	}

	// the lines of the screen, each ending with its text
	static IEnumerable<string> Lines(GameFixture game)
	{
		// Removing a trailing '\r' lets EndsWith compare line ends whether Show separates lines
		// with \n or \r\n. Matching a whole line end tells "洞窟探検" apart from "洞窟探検(探検完了)", which a
		// Contains on the whole screen would not.
		return game.Show().Split('\n').Select(x => x.TrimEnd('\r'));
	}

	static void ToExploreList(GameFixture game)
	{
		game.BootToLobby();
		game.Do("tap Pnl_Middle.OnClickExploreButton");
		game.Require(() => GameFixture.Active<Item_ExploreList>(), 5, "the adventures");
	}

	[Fact]
	public void Friend_list_shows_a_friends_profile_and_leader_sends_gifts_to_all_and_deletes_a_friend()
	{
		using var game = new GameFixture();
		// The delete answer names friend 10002, and the list then drops that friend.
		game.Answer("rejectFriendPage", "{\"retcode\":\"1\",\"friend_idx_list\":\"10002\"}");
		ToFriendMenu(game, 1);
		// The list shows two friends against a limit of 22.
		game.Require(() => game.Show().Contains("Friend_Count: 2/22"), 5, "the friends");
		Assert.Contains("friend_10002/Friend_Nickname: Alice", game.Show());
		Assert.Contains("friend_10003/Friend_Level: Rank.3", game.Show());

		// a touch on a row (the second: Bob) opens the friend's profile
		game.Do("touch 450 705");
		game.Require(() => GameFixture.Active<Friend_MyProfile>(), 5, "the friend's profile");
		// findType=2 looks a friend up by index, while the search uses findType=1 to look one up
		// by id.
		Assert.Equal("getFriendInfoPage findType=2 friendIdx=10003", game.Request("getFriendInfoPage"));
		Assert.Contains("Title: フレンドのプロフィール", game.Show());
		Assert.Contains("Comment: Hi!", game.Show());
		game.Do("tap Friend_MyProfile.OnClickBackButton");
		game.Require(() => GameFixture.Active<Item_Friend>(), 5, "the friend list");

		// a long press on a leader icon shows the leader ball
		game.Do("touch 100 705 1");
		game.Require(() => GameFixture.Active<Character_PopUp>(), 5, "the leader ball");
		Assert.Contains("Lb_Title: ウンディーネ", game.Show());
		game.Do("tap Character_PopUp.OnClickConfirmButton");

		// a row's gift button sends to that friend
		game.Do("touch 620 740");
		game.Do("tap YesNoPopUp.OnClickYesButton");
		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 5, "the gift notice");
		// A gift from a row names that friend, and the gift to all later sends friend_idx=0.
		Assert.Equal("sendGiftPage friend_idx=10003", game.Request("sendGiftPage"));
		while (GameFixture.Active<ConfirmPopUp>()) game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		game.Do("click Btn_All_Present");
		Assert.Contains("ギフトを送りますか？（モンピン+", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");
		game.Require(() => game.Show().Contains("すべてのフレンドにギフトを送りました。"), 5, "the gift notice");
		Assert.Equal("sendGiftPage friend_idx=0", game.Request("sendGiftPage"));
		while (GameFixture.Active<ConfirmPopUp>()) game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		game.Do("tap Item_Friend.Btn_Delete");
		Assert.Contains("このフレンドを削除しますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");
		game.Require(() => game.Show().Contains("フレンドを削除しました。"), 5, "the delete notice");
		// Deleting sends 10002, and the count goes from 2/22 to 1/22.
		Assert.Equal("rejectFriendPage friend_idx_list=10002", game.Request("rejectFriendPage"));
		Assert.Contains("Friend_Count: 1/22", game.Show());
		Assert.DoesNotContain("Alice", game.Show());
	}

	[Fact]
	public void Friend_requests_are_accepted_and_declined()
	{
		using var game = new GameFixture();
		ToFriendMenu(game, 3);
		game.Require(() => game.Show().Contains("Friend_Count: 2/200"), 5, "the requests");
		// type=2 asks for the requests: two of them, against a limit of 200.
		Assert.Equal("getFriendListPage type=2", game.Request("getFriendListPage"));

		game.Do("tap Item_Friend.Btn_Agree");
		game.Require(() => game.Show().Contains("フレンド申請を承認しました。"), 5, "the accept notice");
		// Accepting sends 10002 and declining then sends 10003. Each removes one request, so the
		// count goes from 2 to 1 to 0.
		Assert.Equal("acceptFriendPage friendIdx=10002", game.Request("acceptFriendPage"));
		Assert.Contains("Friend_Count: 1/200", game.Show());
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		game.Do("tap Item_Friend.Btn_Denie");
		game.Require(() => game.Show().Contains("フレンド申請を拒否しました。"), 5, "the decline notice");
		Assert.Equal("rejectFriendPage friend_idx_list=10003", game.Request("rejectFriendPage"));
		Assert.Contains("Friend_Count: 0/200", game.Show());
	}

	[Fact]
	public void A_search_by_id_shows_the_user_and_sends_a_friend_request()
	{
		using var game = new GameFixture();
		ToFriendMenu(game, 2);
		game.Require(() => GameFixture.Active<Friend_Search>(), 5, "the search");
		Assert.Contains("UserID: BMP10001", game.Show());
		// the search button shows once an id is entered
		Transform search = UnityEngine.Object.FindObjectOfType<Friend_Search>().transform.Find("_searchButton");
		// The search button stays hidden until an id is typed.
		Assert.False(search.gameObject.activeSelf);

		// The text is typed as "10.002," but sent as friendId=10002, so the dot and the comma do
		// not reach the request.
		game.Do("type _idInputField 10.002,");
		Assert.True(search.gameObject.activeSelf);
		game.Do("tap Friend_Search.OnClickSearchButton");
		game.Require(() => GameFixture.Active<Popup_Friend_Request>(), 5, "the request popup");
		Assert.Equal("getFriendInfoPage findType=1 friendId=10002", game.Request("getFriendInfoPage"));
		string popup = game.Show();
		Assert.Contains("UserNickName: Alice", popup);
		Assert.Contains("UserRank: 5", popup);
		Assert.Contains("SkillText: 最大HPアップ", popup);

		game.Do("tap Popup_Friend_Request.OnClickYesButton");
		game.Require(() => game.Show().Contains("フレンド申請を送りました。"), 5, "the request notice");
		Assert.Equal("inviteFriendPage friendIdx=10002", game.Request("inviteFriendPage"));
	}

	[Fact]
	public void My_profile_saves_a_comment_and_changes_the_nickname()
	{
		using var game = new GameFixture();
		ToFriendMenu(game, 0);
		game.Require(() => GameFixture.Active<Friend_MyProfile>(), 5, "the profile");
		string profile = game.Show();
		Assert.Contains("Title: マイプロフィール", profile);
		Assert.Contains("User_Nickname: Tester", profile);
		Assert.Contains("Comment: Hello!", profile);
		Assert.Contains("LeaderName: クァール", profile);

		game.Do("tap Friend_MyProfile.OnClickEditCommentButton");
		game.Do("type commentInputField Let us play");
		game.Require(() => game.Show().Contains("Comment: Let us play"), 5, "the new comment");
		// The comment is sent exactly as typed, and the profile shows it.
		Assert.Equal("setCommentPage comment=Let us play", game.Request("setCommentPage"));

		game.Do("tap Friend_MyProfile.Change_Nickname");
		game.Require(() => GameFixture.Active<Popup_Change_nickname>(), 5, "the nickname popup");
		game.Do("type InputField_Nickname Hero");
		game.Do("tap Popup_Change_nickname.OnClickYesButton");
		game.Require(() => game.Show().Contains("User_Nickname: Hero"), 5, "the new nickname");
		Assert.Equal("changeNickNamePage nickName=Hero", game.Request("changeNickNamePage"));
		Assert.False(GameFixture.Active<Popup_Change_nickname>());

		// the next change waits for the date the server gave
		game.Do("tap Friend_MyProfile.Change_Nickname");
		Assert.Contains("あと29日で名前を変更できます。", game.Show());
		Assert.False(GameFixture.Active<Popup_Change_nickname>());
	}

	[Fact]
	public void A_comment_with_a_forbidden_character_is_refused_before_it_is_sent()
	{
		using var game = new GameFixture();
		ToFriendMenu(game, 0);
		game.Require(() => GameFixture.Active<Friend_MyProfile>(), 5, "the profile");

		game.Do("tap Friend_MyProfile.OnClickEditCommentButton");
		// The markup characters are refused as they are typed. The comment keeps its old text and
		// nothing is sent.
		game.Do("type commentInputField <b>hi</b>");

		Assert.Contains("この文字は使えません。", game.Show());
		Assert.Contains("Comment: Hello!", game.Show());
		Assert.Null(game.Request("setCommentPage"));
	}

	[Fact]
	public void A_nickname_too_long_is_refused_before_it_is_sent()
	{
		using var game = new GameFixture();
		ToFriendMenu(game, 0);
		game.Require(() => GameFixture.Active<Friend_MyProfile>(), 5, "the profile");
		game.Do("tap Friend_MyProfile.Change_Nickname");
		game.Require(() => GameFixture.Active<Popup_Change_nickname>(), 5, "the nickname popup");

		// These 18 characters are refused, and the popup stays open for another try.
		game.Do("type InputField_Nickname TheBiggestHeroEver");
		game.Do("tap Popup_Change_nickname.OnClickYesButton");

		Assert.Contains("名前が長すぎます。", game.Show());
		Assert.True(GameFixture.Active<Popup_Change_nickname>());
		Assert.Null(game.Request("changeNickNamePage"));
	}

	[Fact]
	public void Gifts_to_all_and_declining_all_need_someone_to_send_to()
	{
		using var game = new GameFixture();
		// With an empty friend list the count shows 0/22.
		game.Answer("getFriendListPage", "{\"retcode\":\"1\",\"friendList\":[]}");
		ToFriendMenu(game, 1);
		game.Require(() => game.Show().Contains("Friend_Count: 0/22"), 5, "the empty list");

		game.Do("tap Friend_List.Btn_All_Present");
		// With nobody to send to, a notice appears in place of the question.
		Assert.Contains("今ギフトを送れるフレンドはいません。", game.Show());
		Assert.False(GameFixture.Active<YesNoPopUp>());
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");
		game.Do("tap Friend_List.OnClickBackButton");

		game.Do("tap Friend_Menu.Btn_Menu 3");
		game.Require(() => game.Show().Contains("Friend_Count: 0/200"), 5, "no requests");
		// Declining all with no requests behaves the same way, and neither sendGiftPage nor
		// rejectFriendPage is sent.
		game.Do("tap Friend_RequestList.Btn_All_Denial");
		Assert.Contains("申請はありません。", game.Show());
		Assert.False(GameFixture.Active<YesNoPopUp>());
		Assert.Null(game.Request("sendGiftPage"));
		Assert.Null(game.Request("rejectFriendPage"));
	}

	[Fact]
	public void Mailbox_lists_the_presents_and_receiving_one_adds_it_to_the_wallet()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		game.Do("tap Pnl_Middle.OnClickGiftButton");
		// The mailbox holds two presents against a limit of 100.
		game.Require(() => game.Show().Contains("Mail_Count: 2/100"), 5, "the presents");
		Assert.Contains("item_1/Lb_Item_name: プレゼント", game.Show());
		Assert.Contains("item_2/Lb_Item_info: 運営からのプレゼントです。", game.Show());

		game.Do("tap Item_Mail.Btn_Get");
		game.Require(() => game.Show().Contains("Mail_Count: 0/100"), 5, "the presents received");
		// Receiving sends present index 1. The coins and golden balls then agree between
		// UserDataManager and the lobby labels.
		Assert.Equal("openPostBoxPage box_idx_list=1", game.Request("openPostBoxPage"));
		Assert.Equal(6000, UserDataManager.Coin.Value);
		Assert.Contains("_coinLabel: 6000", game.Show());
		Assert.Contains("_goldenBallLabel: 28", game.Show());
	}

	[Fact]
	public void Mailbox_receive_all_sends_every_present_and_refuses_an_empty_box()
	{
		using var game = new GameFixture();
		// The answer rewards nothing but removes presents 1 and 2, given in delPresentIdx.
		game.Answer("openPostBoxPage", "{\"retcode\":\"1\",\"reward_list\":[],\"delPresentIdx\":\"1^2\"}");
		game.BootToLobby();
		game.Do("tap Pnl_Middle.OnClickGiftButton");
		game.Require(() => game.Show().Contains("Mail_Count: 2/100"), 5, "the presents");

		game.Do("tap Lobby_MailBox.Btn_All_Get");
		game.Require(() => game.Show().Contains("Mail_Count: 0/100"), 5, "the presents received");
		// Receive all sends both indexes, joined by a comma.
		Assert.Equal("openPostBoxPage box_idx_list=1,2", game.Request("openPostBoxPage"));

		game.Do("tap Lobby_MailBox.Btn_All_Get");
		Assert.Contains("プレゼントはありません。", game.Show());
		// Requests is read under its own lock. Exactly one openPostBoxPage request shows that the
		// tap on the empty box sent nothing.
		lock (game.Requests) Assert.Single(game.Requests, x => x.StartsWith("openPostBoxPage "));
	}

	[Fact]
	public void Missions_list_by_tab_and_a_finished_one_gives_its_reward()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		game.Do("tap Pnl_Middle.OnClickMissionButton");
		game.Require(() => GameFixture.Active<Item_Achivement>(), 5, "the missions");
		// Opening the missions first asks for the finished ones. The tab shown first lists 903 and
		// 904 but not 901.
		Assert.NotNull(game.Request("getEndAchievementPage"));
		string week = game.Show();
		Assert.Contains("item_achivement_903/Text_achivement_name: 今週 素材を3個使う", week);
		Assert.Contains("item_achivement_904/Text_achivement_name: 今週 ステージをプレイする", week);
		Assert.DoesNotContain("item_achivement_901", week);

		// the second row's reward button: the weekly mission 904
		Assert.Equal(25, UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value);
		game.Do("touch 610 750");
		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 5, "the reward notice");
		// type=3 with week_id=1 claims the weekly mission 904.
		Assert.Equal("getRewardAchievementPage type=3 id=904 week_id=1", game.Request("getRewardAchievementPage"));
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		// Btn_Base switches to the tab that lists 901 and no longer lists 903.
		game.Do("click Btn_Base");
		Assert.Contains("item_achivement_901/Text_achivement_name: ステージを1回クリアする", game.Show());
		Assert.DoesNotContain("item_achivement_903", game.Show());

		game.Do("tap Item_Achivement.Btn_Get_Reward");
		game.Require(() => game.Show().Contains("ミッション報酬を受け取りました。"), 5, "the reward notice");
		Assert.Equal("getRewardAchievementPage type=1 id=901 week_id=0", game.Request("getRewardAchievementPage"));
		// The two rewards together take the golden balls from 25 to 27.
		Assert.Equal(27, UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value);
	}

	[Fact]
	public void A_mission_finished_since_the_last_visit_opens_its_popup_in_the_lobby()
	{
		using var game = new GameFixture();
		string lobby = File.ReadAllText(Path.Combine(game.ServerData, "getTotalLobbyCallPage.json"));
		// A non-empty achievement_end makes the lobby open the mission popup with that text.
		game.Answer("getTotalLobbyCallPage", lobby.Replace("\"achievement_end\":\"\"", "\"achievement_end\":\"ミッション「ステージを1回クリアする」達成！\""));

		game.BootToLobby();

		game.Require(() => GameFixture.Active<Popup_Achivement>(), 5, "the mission popup");
		Assert.Contains("Lb_Achivement: ミッション「ステージを1回クリアする」達成！", game.Show());
		// the lobby asks for its data more than once, and each answer opens the popup
		for (int i = 0; i < 5 && GameFixture.Active<Popup_Achivement>(); i++) game.Do("tap Popup_Achivement.OnClickConfirmButton");
		// After the taps, the wait confirms that no mission popup is left.
		game.Require(() => !GameFixture.Active<Popup_Achivement>(), 1, "the popups closed");
	}

	[Fact]
	public void Exploration_collects_a_finished_adventure_and_starts_it_again_with_a_team_and_difficulty()
	{
		using var game = new GameFixture();
		ToExploreList(game);
		string list = game.Show();
		// The finished adventure carries the completion mark and has ball 4 in its slot 1.
		Assert.Contains("explore_0001/explore_name: 洞窟探検(探検完了)", list);
		Assert.Contains("explore_0001/Slot_1/character_0004", list);
		Assert.Contains("explore_0002/explore_name: 海の探検", list);

		game.Do("tap Item_ExploreList.Btn_View_Reward");
		game.Require(() => GameFixture.Active<Explore_Reward_Popup>(), 5, "the rewards");
		Assert.Contains("reward_name: 火のカード", game.Show());
		game.Do("tap Explore_Reward_Popup.OnClickConfirmButton");

		// Check and then Get collect the reward: endAdventure for adventure 1, 5100 coins, and the
		// name without its finished mark.
		game.Do("tap Item_ExploreList.Btn_Check");
		game.Do("tap Item_ExploreList.Btn_Get");
		game.Require(() => game.Show().Contains("探検の報酬を受け取りました。"), 5, "the reward notice");
		Assert.Equal("endAdventure adventure_id=1", game.Request("endAdventure"));
		Assert.Equal(5100, UserDataManager.Coin.Value);
		Assert.Contains(Lines(game), x => x.EndsWith("explore_0001/explore_name: 洞窟探検"));
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		game.Do("tap Item_ExploreList.Btn_Next");
		game.Require(() => GameFixture.Active<Explore_Main>(), 5, "the team screen");
		// Ball 2 is greyed out as already in a team.
		Assert.Contains("character_0002/obj_disable/disable_text: 編成中", game.Show());
		// listed 6, 5, 4, 3, then 2, 1: ball 4 is the third, dragged up (more up than across) into slot 1
		game.Do("drag 435 600 200 900");
		Assert.Contains("Ball_Deck/Grid/Slot_1/Drop_Slot_1/character_0004", game.Show());
		// Set_Page true moves on to the level page, which shows 200 for difficulty 2 and the ball
		// in slot 1.
		game.Do("tap Explore_Main.Set_Page true");
		string level = game.Show();
		Assert.Contains("Lb_Level_2: 200", level);
		Assert.Contains("Result_Deck/Grid/Slot_1/Drop_Slot_1/character_0004", level);
		game.Do("tap Explore_Main.Btn_Select_Level 2");
		game.Do("tap Explore_Main.Btn_Start");

		game.Require(() => !GameFixture.Active<Explore_Main>(), 5, "the list again");
		// difficulty=2 comes from the level button and ball_key_list=4 from the ball dragged into
		// slot 1.
		Assert.Equal("startAdventure adventure_id=1 difficulty=2 ball_key_list=4", game.Request("startAdventure"));
	}

	[Fact]
	public void The_team_screen_goes_on_only_with_a_ball_and_a_ball_dropped_back_on_its_slot_stays_one()
	{
		using var game = new GameFixture();
		ToExploreList(game);
		// These steps click objects by name instead of tapping methods, and reach the team screen
		// the same way.
		game.Do("click btn_check");
		game.Do("click btn_get");
		game.Require(() => game.Show().Contains("探検の報酬を受け取りました。"), 5, "the reward notice");
		game.Do("click Btn_Confirm");
		game.Do("click btn_next");
		game.Require(() => GameFixture.Active<Explore_Main>(), 5, "the team screen");

		// With no ball in the team, Next stays on the team page, so the level page's 200 does not
		// show.
		game.Do("click Btn_Next");
		Assert.DoesNotContain("Lb_Level_2: 200", game.Show());

		game.Do("drag 435 600 200 900");
		// slot 1's ball dragged a little, back onto slot 1
		game.Do("drag 200 900 205 930");
		game.Do("click Btn_Next");
		Assert.Contains("Lb_Level_2: 200", game.Show());
		// Exactly one slot 1 line holds ball 4, so dropping it back onto its own slot did not add
		// a second copy.
		Assert.Single(Lines(game), x => x.EndsWith("Result_Deck/Grid/Slot_1/Drop_Slot_1/character_0004/lbl_level: Level.1"));
	}

	[Fact]
	public void A_failed_adventure_is_cancelled_when_the_player_does_not_retry_it()
	{
		using var game = new GameFixture();
		string list = File.ReadAllText(Path.Combine(game.ServerData, "requestAdventureList.json"));
		// With success set to false, the first adventure has failed.
		game.Answer("requestAdventureList", list.Replace("\"success\":\"true\"", "\"success\":\"false\""));
		ToExploreList(game);

		game.Do("tap Item_ExploreList.Btn_Check");
		// Check asks whether to retry, and no endAdventure request is sent.
		Assert.Contains("探検に失敗しました。", game.Show());
		Assert.Null(game.Request("endAdventure"));
		// Declining the retry revokes adventure 1. The plain name returns and ball 4 leaves its
		// slot.
		game.Do("tap YesNoPopUp.OnClickNoButton");

		game.Require(() => Lines(game).Any(x => x.EndsWith("explore_0001/explore_name: 洞窟探検")), 5, "the adventure free again");
		Assert.Equal("revokeAdventure adventure_id=1", game.Request("revokeAdventure"));
		Assert.DoesNotContain("explore_0001/Slot_1/character_0004", game.Show());
	}

	[Fact]
	public void Ball_book_shows_the_owned_balls_and_hides_the_unseen_one()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		// SetState with the prefab's name opens the ball book.
		game.Do("tap GameSceneController.SetState prefab_ui_BallList");
		// Rows are added ten a frame, so the wait holds until there is one Item_Character for each
		// ball in the master table.
		game.Require(() => GameFixture.Active<Ball_Book>() && UnityEngine.Object.FindObjectOfType<Ball_Book>().GetComponentsInChildren<Item_Character>().Length == Singletone<DataTableManager>.Instance.ball_master_DataTable.List.Count, 5, "the ball book, loaded ten a frame");
		Assert.NotNull(game.Request("getUserBallBookPage"));

		Item_Character[] balls = UnityEngine.Object.FindObjectOfType<Ball_Book>().GetComponentsInChildren<Item_Character>();
		Assert.Equal(Singletone<DataTableManager>.Instance.ball_master_DataTable.List.Count, balls.Length);
		// Balls 101 to 103 are the ones shown, with their obj_notview cover off. The ids are
		// sorted before comparing, so the row order does not matter.
		Assert.Equal(new[] { 101, 102, 103 }, balls.Where(b => !b.transform.Find("obj_notview").gameObject.activeSelf).Select(b => b.Get_ID()).OrderBy(x => x));
		// Ball 104 keeps its cover, and the cover's label reads ???.
		Assert.Contains(104, balls.Where(b => b.transform.Find("obj_notview").gameObject.activeSelf).Select(b => b.Get_ID()));
		Assert.Contains("Lb_NotView: ???", game.Show());
	}

	[Fact]
	public void Serial_code_screen_shows_the_campaigns_codes()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		game.Do("tap GameSceneController.SetState prefab_ui_serialcode");
		game.Require(() => game.Show().Contains("PS4Code: PS4-ABCD-1234"), 5, "the codes");
		Assert.Contains("XBOXCode: XBOX-EFGH-5678", game.Show());
		// The screen asks for the codes of campaign 1.
		Assert.Equal("requestSerialCode campaign_id=1", game.Request("requestSerialCode"));
	}
}
