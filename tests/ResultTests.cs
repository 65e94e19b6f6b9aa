/*
 * Drives stage 1 through a GameFixture and checks pause, continue, giving up, the stage result and
 * the opening cut-in. Each test builds its own fixture in a using declaration, may replace a
 * server answer with Answer before the stage starts, then acts with Do commands and polls Require
 * until a condition holds. The helpers run in order: ToBattle before anything that touches balls
 * or monsters, and ClearStage before ToExpPanel, because each waits for the screen the next one
 * needs. Sent requests are read back through Request, which gives null for a request that was not
 * sent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Pause, continue, game over, the stage cut-in and the stage result, from a battle of stage 1
public class ResultTests
{
	/// <summary>
	/// Read anew on each access rather than cached, because it is checked for null while the scene
	/// is still loading.
	/// </summary>
	static InGameManager Game { get { return InGameManager.Instance; } }

	// the stage started; then the ball waits on the flipper
	static void ToBattle(GameFixture game)
	{
		game.StartStage();
		// Game is tested for null before its members because && short-circuits, so no ball is read
		// before the manager exists.
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene" && Game != null && Game.BallControllers.Count > 0
			&& Game.CurrentBallController.IsActive && Game.CurrentBallController.Ball.State == BallState.BallPendulum, 15, "the ball on the flipper");
	}

	// the monsters hit every ball down
	static void DownAllBalls(GameFixture game)
	{
		// Each ball takes damage equal to its own current Hp. The loop runs over a copy of the
		// list, so a change the damage makes to the list can't break the enumeration.
		foreach (BallController ball in Game.BallControllers.ToArray())
			ball.Ball.Damage(new Damage { Value = ball.Ball.Hp });
		game.Require(() => GameFixture.Active<ContinueUi>(), 10, "the continue screen");
	}

	// every monster of the three waves killed
	static void ClearStage(GameFixture game)
	{
		// After waves 0 and 1 it waits for the next wave index and for the ball back on the
		// flipper before killing again; for example, after wave 0 it waits for index 1, labelled
		// "wave 2". After wave 2 there is no next wave, so the result screen is awaited instead.
		for (int wave = 0; wave < 3; wave++) {
			foreach (MonsterController monster in Game.StageMapController.CurrentWaveController.monsterList.ToArray())
				monster.Damage(new Damage { Value = monster.Hp });
			if (wave < 2)
				game.Require(() => Game.StageMapController.CurrentWaveIndex == wave + 1 && Game.CurrentBallController.Ball.State == BallState.BallPendulum, 10, "wave " + (wave + 2));
		}
		game.Require(() => GameFixture.Active<Quest_Result>(), 15, "the result");
	}

	// the result's score panel, then its EXP panel counted up at once (skip) or frame by frame
	static void ToExpPanel(GameFixture game, bool skip = true)
	{
		// The mission window has to be closed before the next-step button shows. Without skip, the
		// EXP count-up is left running for the caller to wait on.
		game.Require(() => GameFixture.Active<Quest_Result>() && UnityEngine.Object.FindObjectOfType<Quest_Result>().transform.Find("Pnl_Step_1/MissionWindow").gameObject.activeSelf, 5, "the new mission");
		game.Do("tap Quest_Result.CloseAchievementWindow");
		game.Require(() => game.Show().Contains("Btn_NextStep/Label: 次へ"), 2, "the next step button");
		game.Do("tap Quest_Result.Btn_Ok_Event");
		if (skip)
			game.Do("tap Quest_Result.OnSkip");
	}

	/// <summary>
	/// Builds the number shown by an ST_ImageString from the last character of each active image's
	/// sprite name, in the order of Images. Inactive images add nothing, so a value of "1000" needs
	/// four active images, and no active image gives an empty string.
	/// </summary>
	static string Digits(Transform imageString)
	{
		string digits = "";
		foreach (UnityEngine.UI.Image image in imageString.GetComponent<ST_ImageString>().Images)
			if (image.gameObject.activeSelf) digits += image.sprite.name[image.sprite.name.Length - 1];
		return digits;
	}

	/// <summary>
	/// The first escape opens PausePopUp and sets pauseGame, and the second closes it and clears
	/// the flag. The two score targets are read through Digits, and Score_1 has no Clear mark.
	/// </summary>
	[Fact]
	public void The_back_key_pauses_the_battle_with_the_stage_and_its_score_targets_and_again_resumes_it()
	{
		using var game = new GameFixture();
		ToBattle(game);

		game.Do("key escape");

		Assert.True(GameFixture.Active<PausePopUp>());
		Assert.True(Game.pauseGame);
		Assert.Contains("prefab_ui_dlg_pause(Clone)/Stage/Name: 森の門", game.Show());
		Transform pause = UnityEngine.Object.FindObjectOfType<PausePopUp>().transform;
		Assert.Equal("1000", Digits(pause.Find("Score_1/Target")));
		Assert.Equal("6000", Digits(pause.Find("Score_3/Target")));
		Assert.False(pause.Find("Score_1/Clear").gameObject.activeSelf);

		game.Do("key escape");

		Assert.False(GameFixture.Active<PausePopUp>());
		Assert.False(Game.pauseGame);
	}

	/// <summary>
	/// The owned count of 25 is the login's golden_ball 20 plus bonus_golden_ball 5. Paying two
	/// leaves GoldenBall at 18 and GiftGoldenBall at 5, so the non-bonus balls are spent first. The
	/// revive counts only when every ball is live at full Hp.
	/// </summary>
	[Fact]
	public void With_every_ball_down_a_continue_for_two_golden_balls_sends_continuePage_and_revives_the_balls()
	{
		using var game = new GameFixture();
		ToBattle(game);

		DownAllBalls(game);
		string screen = game.Show();
		Assert.Contains("Lb_Comment: ゴールデンボールでコンティニューしますか？（所持25）", screen);
		Assert.Contains("Lb_UseGoldenBall: ゴールデンボールを2個使う", screen);

		game.Do("tap ContinueUi.OnClickYesButton");

		game.Require(() => game.Request("continuePage") != null, 5, "continuePage");
		game.Require(() => Game.BallControllers.All(b => b.IsLive && b.Ball.Hp == b.Ball.MaxHp), 5, "the balls revived");
		Assert.False(GameFixture.Active<ContinueUi>());
		Assert.False(Game.IsFinishStage);
		Assert.Equal(18, UserDataManager.GoldenBall.Value);
		Assert.Equal(5, UserDataManager.GiftGoldenBall.Value);
	}

	[Fact]
	public void Without_two_golden_balls_the_continue_offers_the_shop_and_sends_nothing()
	{
		using var game = new GameFixture();
		// Asserting the original text first makes sure the following Replace really matched, so
		// the user has 1 + 0 balls, fewer than the 2 a continue costs.
		string login = File.ReadAllText(Path.Combine(game.ServerData, "getLoginPage.json"));
		Assert.Contains("\"golden_ball\":\"20\",\"bonus_golden_ball\":\"5\"", login);
		game.Answer("getLoginPage", login.Replace("\"golden_ball\":\"20\",\"bonus_golden_ball\":\"5\"", "\"golden_ball\":\"1\",\"bonus_golden_ball\":\"0\""));
		ToBattle(game);
		DownAllBalls(game);

		game.Do("tap ContinueUi.OnClickYesButton");

		// The continue screen stays open behind the shop question, and continuePage is never sent.
		game.Require(() => GameFixture.Active<YesNoPopUp>(), 5, "the shop question");
		Assert.Contains("ゴールデンボールが足りません。ショップへ行きますか？", game.Show());
		Assert.Null(game.Request("continuePage"));
		Assert.True(GameFixture.Active<ContinueUi>());
	}

	/// <summary>
	/// The first touch on the game over is ignored and the scene stays InGameScene. Only a touch
	/// after "wait 2" leads to the lobby, and giving up sends no gameEndPage.
	/// </summary>
	[Fact]
	public void Giving_up_shows_the_game_over_whose_touch_after_two_seconds_returns_to_the_lobby()
	{
		using var game = new GameFixture();
		ToBattle(game);
		game.Do("key escape");

		game.Do("tap PausePopUp.OnClickEscapeButton");
		Assert.Contains("このステージをあきらめますか？", game.Show());
		game.Do("tap YesNoPopUp.OnClickYesButton");

		game.Require(() => GameFixture.Active<GameOverController>(), 2, "the game over");
		Assert.Contains("prefab_eff_ui_GameOver(Clone)/Lb_GameOver: GAME OVER", game.Show());
		game.Do("touch 360 640");
		Assert.Equal("InGameScene", SceneManager.GetActiveScene().name);

		game.Do("wait 2");
		game.Do("touch 360 640");

		game.Require(() => GameFixture.Active<Pnl_Middle>(), 10, "the lobby");
		Assert.False(GameFixture.Active<InGameUi>());
		Assert.Null(game.Request("gameEndPage"));
	}

	/// <summary>
	/// The login gives level 2 with exp 150, and gameEndPage gives level 3 with exp 350. The panel
	/// therefore shows a gain of 350 - 150 = 200 and a rank-up from 2 to 3. "Next stage" asks for
	/// the helpers with the friend index 10002 and shows the next stage's name.
	/// </summary>
	[Fact]
	public void A_cleared_stage_sends_gameEndPage_and_the_result_shows_score_missions_rank_up_rewards_then_goes_to_the_next_stage()
	{
		using var game = new GameFixture();
		ToBattle(game);

		ClearStage(game);

		Assert.StartsWith("gameEndPage stage_id=1 score=", game.Request("gameEndPage"));
		Transform result = UnityEngine.Object.FindObjectOfType<Quest_Result>().transform;
		Assert.Equal("4500", Digits(result.Find("Pnl_Step_1/Score")));
		game.Require(() => result.Find("Pnl_Step_1/Stars/Star_3").gameObject.activeSelf && result.Find("Pnl_Step_1/MissionWindow").gameObject.activeSelf, 5, "three stars, then the new mission");
		string screen = game.Show();
		Assert.Contains("Pnl_Step_1/Coin/Value: 100", screen);
		Assert.Contains("MissionWindow/Mission_3/Text: 6000点達成", screen);

		ToExpPanel(game);

		game.Require(() => GameFixture.Active<RankUpDialog>(), 2, "the rank-up");
		screen = game.Show();
		Assert.Contains("RankUpDialog/OldRank: 2", screen);
		Assert.Contains("RankUpDialog/NewRank: 3", screen);
		Assert.Contains("Pnl_Step_2/Exp/Value: 200", screen);
		game.Do("tap Quest_Result.CloseLevelUpWindow");
		game.Require(() => GameFixture.Active<Popup_First_Get_Ball>(), 10, "the new ball");
		Assert.Contains("prefab_ui_popup_first_get_ball(Clone)/Lb_Name: ベヒーモス", game.Show());
		game.Do("tap Popup_First_Get_Ball.Btn_Ok");
		game.Require(() => game.Show().Contains("Btn_Next/Label: 次のステージ"), 10, "the result's buttons");
		Assert.Equal(3, UserDataManager.Level.Value);
		Assert.Equal(350, UserDataManager.Exp.Value);
		Assert.Equal(3, UserDataManager.MonsterInfos.GetData(1).level.Value);

		game.Do("tap Quest_Result.Btn_Next_Event");

		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
		Assert.Equal("getFriendInfoPage findType=2 friendIdx=10002", game.Request("getFriendInfoPage"));
		Assert.Contains("_stageNameLabel: 深い森", game.Show());
	}

	[Fact]
	public void Without_a_new_rank_the_result_shows_no_rank_up()
	{
		using var game = new GameFixture();
		string end = File.ReadAllText(Path.Combine(game.ServerData, "gameEndPage.json"));
		// With level 2 and exp 290, the panel shows a gain of 290 - 150 = 140 and the level stays
		// 2.
		game.Answer("gameEndPage", end.Replace("\"user_level\":\"3\",\"user_exp\":\"350\"", "\"user_level\":\"2\",\"user_exp\":\"290\""));
		ToBattle(game);
		ClearStage(game);

		ToExpPanel(game);

		bool rankUp = false;
		game.Require(() => {
			// The rank-up flag is ORed in on every poll, so a dialog that appears and vanishes
			// between polls is still caught. Polling stops at the new-ball popup.
			rankUp |= GameFixture.Active<RankUpDialog>();
			return GameFixture.Active<Popup_First_Get_Ball>();
		}, 10, "the rewards");
		Assert.False(rankUp);
		Assert.Contains("Pnl_Step_2/Exp/Value: 140", game.Show());
		Assert.Equal(2, UserDataManager.Level.Value);
	}

	[Fact]
	public void An_exp_counted_up_to_the_last_point_of_its_rank_shows_no_rank_up()
	{
		using var game = new GameFixture();
		string end = File.ReadAllText(Path.Combine(game.ServerData, "gameEndPage.json"));
		// Exp 299 is counted up frame by frame from 150 without a skip, which is why the limit is
		// longer. No poll may find the rank-up dialog.
		game.Answer("gameEndPage", end.Replace("\"user_level\":\"3\",\"user_exp\":\"350\"", "\"user_level\":\"2\",\"user_exp\":\"299\""));
		ToBattle(game);
		ClearStage(game);

		ToExpPanel(game, false);

		bool rankUp = false;
		game.Require(() => {
			rankUp |= GameFixture.Active<RankUpDialog>();
			return GameFixture.Active<Popup_First_Get_Ball>();
		}, 60, "the rewards");
		Assert.False(rankUp);
	}

	[Fact]
	public void An_exp_counted_up_into_the_highest_rank_shows_the_rank_up()
	{
		using var game = new GameFixture();
		string login = File.ReadAllText(Path.Combine(game.ServerData, "getLoginPage.json"));
		// The login is set to level 4 with exp 990, and the end to level 5 with exp 1100. The
		// frame-by-frame count of 110 crosses into rank 5 and must show that rank.
		game.Answer("getLoginPage", login.Replace("\"nick_name\":\"Tester\",\"level\":\"2\",\"exp\":\"150\"", "\"nick_name\":\"Tester\",\"level\":\"4\",\"exp\":\"990\""));
		string end = File.ReadAllText(Path.Combine(game.ServerData, "gameEndPage.json"));
		game.Answer("gameEndPage", end.Replace("\"user_level\":\"3\",\"user_exp\":\"350\"", "\"user_level\":\"5\",\"user_exp\":\"1100\""));
		ToBattle(game);
		ClearStage(game);

		ToExpPanel(game, false);

		game.Require(() => GameFixture.Active<RankUpDialog>(), 10, "the rank-up");
		Assert.Contains("RankUpDialog/NewRank: 5", game.Show());
	}

	[Fact]
	public void A_helper_who_is_not_a_friend_is_offered_a_friend_request_after_the_result()
	{
		using var game = new GameFixture();
		// Replacing state "1" with "0" in the friend answer makes the helper not a friend. After
		// the rank-up closes and 2 seconds pass, OnSkip ends the rest of the count-up. Retry then
		// offers the friend request, sends inviteFriendPage for helper 10002, and returns to the
		// same stage's helpers.
		game.Answer("getFriendInfoPage", File.ReadAllText(Path.Combine(game.ServerData, "getFriendInfoPage.json")).Replace("\"state\":\"1\"", "\"state\":\"0\""));
		ToBattle(game);
		ClearStage(game);
		ToExpPanel(game);
		game.Require(() => GameFixture.Active<RankUpDialog>(), 2, "the rank-up");
		game.Do("tap Quest_Result.CloseLevelUpWindow");
		game.Do("wait 2");
		game.Do("tap Quest_Result.OnSkip");
		game.Require(() => game.Show().Contains("Btn_Retry/Label: リトライ"), 10, "the result's buttons");

		game.Do("tap Quest_Result.Btn_retry_Event");

		game.Require(() => GameFixture.Active<Popup_Friend_Request>(), 5, "the friend request");
		Assert.Contains("prefab_ui_dlg_Friend_Request(Clone)/UserNickName: Alice", game.Show());
		game.Do("tap Popup_Friend_Request.OnClickYesButton");
		game.Require(() => game.Request("inviteFriendPage") != null, 5, "inviteFriendPage");
		Assert.Equal("inviteFriendPage friendIdx=10002", game.Request("inviteFriendPage"));
		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 5, "the request sent");
		game.Do("tap ConfirmPopUp.OnClickConfirmButton");

		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
		Assert.Contains("_stageNameLabel: 森の門", game.Show());
	}

	[Fact]
	public void Starting_a_stage_shows_the_cut_in_of_its_boss_and_then_the_first_wave()
	{
		using var game = new GameFixture();
		game.StartStage();

		// While the boss cut-in plays, the first wave's object stays inactive. It turns active
		// only after the viewer closes, at wave index 0.
		game.Require(() => GameFixture.Active<CutSceneViewer>(), 15, "the cut-in");
		Transform cutIn = UnityEngine.Object.FindObjectOfType<CutSceneViewer>().transform;
		Assert.EndsWith("ball_7699", cutIn.Find("CutScene/Character").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.EndsWith("cutin_2001", cutIn.Find("CutScene/Bg").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.False(Game.StageMapController.CurrentWaveController.gameObject.activeSelf);

		game.Require(() => !GameFixture.Active<CutSceneViewer>() && Game.StageMapController.CurrentWaveController.gameObject.activeSelf, 2, "the first wave");
		Assert.Equal(0, Game.StageMapController.CurrentWaveIndex);
		game.Require(() => Game.CurrentBallController != null && Game.CurrentBallController.Ball.State == BallState.BallPendulum, 10, "the ball on the flipper");
	}
}
