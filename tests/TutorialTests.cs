/*
 * Drives a new user from the nickname screen through the title into the first battle, and checks
 * the tutorial's lines, its saved steps, its skip, and how a typed line keeps its colour tag. It
 * also checks that a finished user sees no tutorial in the lobby but gets the one-time mission
 * tour. NewUser and ToFirstBattle chain, so each test starts its own GameFixture from a known
 * point. Talk reads the current line out of the text dump that game.Show() returns. The tests
 * treat a null from game.Request as "that request was never sent".
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The tutorial: a new user's first battle, its steps saved with updateTutorialStep and its skip; a finished user's lobby tours
public class TutorialTests
{
	/// <summary>
	/// Reads InGameManager.Instance at each use, so it is the battle scene's manager at the time of
	/// the call, not one captured earlier.
	/// </summary>
	static InGameManager Game { get { return InGameManager.Instance; } }

	// a new user: the first start joins (no tutorial step done yet, rank 1) and the title opens
	static void NewUser(GameFixture game)
	{
		game.BootToNickname();
		game.Do("type InputField_Nickname Hero");
		game.Do("click Btn_Join");
		// Joining with only a nickname leaves the user at tutorial step zero, which is what routes
		// the title into the first battle.
		game.Require(() => GameFixture.Active<Pnl_Title>(), 10, "the title");
	}

	static string Talk(GameFixture game)
	{
		// The capture runs to the end of the dump line, because '.' stops at a newline. A failed
		// match means no tutorial talk window is shown, and that gives null.
		Match line = Regex.Match(game.Show(), "Menu_Tutorial\\(Clone\\)/TalkTextWindow/Description: (.*)");
		return line.Success ? line.Groups[1].Value : null;
	}

	// the title tapped: the welcome fades to black and the first battle begins with the Bomb Bros typing their first line
	static void ToFirstBattle(GameFixture game)
	{
		NewUser(game);
		game.Do("click Btn_Title");
		// Talk is null-checked before StartsWith so the poll doesn't throw while the window is
		// still absent. StartsWith rather than equality is used because the line is still being
		// typed out.
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene" && Talk(game) != null && Talk(game).StartsWith("よう"), 20, "the first line of the battle");
	}

	[Fact]
	public void A_new_user_is_led_into_the_first_battle_with_the_dummy_party_and_the_helper_and_touches_advance_its_lines()
	{
		using var game = new GameFixture();
		ToFirstBattle(game);

		Assert.Equal(1, Game.StageMapController.StageId);
		// The ids are sorted, so the order of BallControllers doesn't matter, only which four
		// balls the party holds.
		Assert.Equal(new[] { 7199, 7299, 7399, 7499 }, Game.BallControllers.Select(b => b.Ball.MonsterInfo.Ball_Data.ball_id).OrderBy(x => x));
		// The first battle starts without sending gameStartPage.
		Assert.Null(game.Request("gameStartPage"));
		game.Do("wait 2");
		Assert.Contains("Menu_Tutorial(Clone)/Name/NameText: ボムブロ", game.Show());
		Assert.Equal("よう！おいらたちは<color=#FF6565FF>ボム兄弟</color>！戦場へようこそ！", Talk(game));

		// A touch anywhere advances the talk; every test touches the same point (360, 900).
		game.Do("touch 360 900");
		game.Require(() => Talk(game) == "モンスターが攻めてきた！ボールで戦おう！", 3, "the second line");
	}

	[Fact]
	public void A_finished_user_never_sees_it_in_the_lobby_but_gets_the_mission_tour_once()
	{
		using var game = new GameFixture();
		game.BootToLobby();
		game.Do("wait 3");
		Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
		Assert.False(TutorialManager.Instance.IsBoot());
		Assert.DoesNotContain("Menu_Tutorial(Clone)/", game.Show());

		game.Do("tap Pnl_Middle.OnClickMissionButton");
		game.Require(() => game.Show().Contains("Menu_Tutorial(Clone)/SystemMessage/Description: ミッションをクリアすると報酬がもらえます。"), 5, "the mission tour");
		game.Do("wait 1");
		game.Do("touch 360 900");
		game.Require(() => !game.Show().Contains("Menu_Tutorial(Clone)/"), 3, "the tour closed");
		// Closing the tour marks MISSION finished on the client, yet no updateTutorialStep goes
		// out, as asserted next.
		Assert.True(TutorialManager.Instance.IsFinish(TutorialPhase.MISSION));
		Assert.Null(game.Request("updateTutorialStep"));
	}

	[Fact]
	public void The_first_stage_result_ranks_up_and_saves_step_2_with_updateTutorialStep()
	{
		using var game = new GameFixture();
		ToFirstBattle(game);

		// each line touched away, each monster killed, Fab Flan's skill tapped when asked, until the result
		for (int i = 0; i < 300 && !GameFixture.Active<Quest_Result>(); i++) {
			// The loop is capped at 300 rounds so a stuck battle ends it, and the Require below
			// fails instead of hanging. While the tutorial has the input, lines are touched away
			// or the asked-for skill is tapped; otherwise the battle is pushed on.
			if (TutorialManager.Instance.IsBoot()) {
				if (game.Show().Contains("SystemMessage/Description: ファブフランのスキルボタンをタップしてください。"))
					game.Do("tap InGameUi.OnClickMemberButton 1");
				else
					game.Do("touch 360 900");
			} else {
				// Only one running monster per round is killed, with damage equal to its Hp.
				MonsterController monster = Game.StageMapController.CurrentWaveController.monsterList.FirstOrDefault(m => m.GetMonsterState() == MonsterState.Run);
				if (monster != null) monster.Damage(new Damage { Value = monster.Hp });
			}
			game.Do("wait 1");
		}
		game.Require(() => game.Show().Contains("SystemMessage/Description: ステージクリア！ここに結果が表示されます。"), 10, "the result's line");
		Assert.Null(game.Request("gameEndPage"));
		// At the result's first line, neither the end of the game nor the step has been sent yet.
		Assert.Null(game.Request("updateTutorialStep"));

		game.Do("wait 1");
		game.Do("touch 360 900");
		game.Require(() => UnityEngine.Object.FindObjectOfType<Quest_Result>().transform.Find("Btn_NextStep").gameObject.activeInHierarchy, 10, "the next step button");
		game.Do("tap Quest_Result.Btn_Ok_Event");
		game.Do("tap Quest_Result.OnSkip");
		game.Require(() => game.Show().Contains("SystemMessage/Description: ランクが上がりました！"), 5, "the rank-up line");
		game.Do("wait 1");
		game.Do("touch 360 900");
		game.Require(() => game.Show().Contains("SystemMessage/Description: ランクが上がるとスタミナの上限が増えます。"), 3, "the stamina line");
		game.Do("wait 1");
		game.Do("touch 360 900");

		// Step 2 is saved only after both rank-up lines are touched away.
		Assert.Equal("updateTutorialStep Step=2 isSkip=0 tutorial_id=1", game.Request("updateTutorialStep"));
		Assert.True(TutorialManager.Instance.IsFinish(TutorialPhase.STAGE_1_RESULT_RANK_UP));
	}

	[Fact]
	public void Skipping_asks_first_then_saves_the_last_step_and_the_tutorial_is_done()
	{
		using var game = new GameFixture();
		ToFirstBattle(game);

		// TutorialView keeps its skip button hidden (Visible_Skip), so the skip is called as that button would
		game.Do("tap TutorialController.OnClickEvent SKIP");
		game.Require(() => GameFixture.Active<YesNoPopUp>(), 3, "the question");
		Assert.Contains("チュートリアルをスキップしますか？", game.Show());
		game.Do("click Btn_Yes");

		// A skip saves step 99999 with isSkip=1, and the user then counts as done.
		Assert.Equal("updateTutorialStep Step=99999 isSkip=1 tutorial_id=1", game.Request("updateTutorialStep"));
		Assert.True(Singletone<UserDataManager>.Instance.IsTutorialDone());
	}

	[Fact]
	public void The_typed_line_shows_its_color_tag_whole_at_every_letter()
	{
		using var game = new GameFixture();
		NewUser(game);
		game.Do("click Btn_Title");
		game.Require(() => UnityEngine.Object.FindObjectOfType<TutorialDescriptionComponent>() != null && UnityEngine.Object.FindObjectOfType<TutorialDescriptionComponent>().IsRefreshDescription, 20, "the first line typing");
		Text text = UnityEngine.Object.FindObjectOfType<TutorialDescriptionComponent>().GetComponent<Text>();

		List<string> typed = new List<string>();
		// One Text value is recorded per frame while the description is still refreshing, which
		// captures each partial state of the typing.
		while (UnityEngine.Object.FindObjectOfType<TutorialDescriptionComponent>().IsRefreshDescription) {
			typed.Add(text.text);
			Host.Frame();
		}
		// Even at the first coloured letter the closing tag is already present, so the markup is
		// never left half open.
		Assert.Contains("よう！おいらたちは<color=#FF6565FF>ボ</color>", typed);
		Assert.Contains("よう！おいらたちは<color=#FF6565FF>ボム兄弟</color>！", typed);
		foreach (string line in typed.Where(x => x.Contains("<"))) {
			// Lines without '<' (before the coloured word) are skipped. Every other line must hold
			// exactly one complete colour pair and no other tag.
			Assert.Matches("^[^<]*<color=#FF6565FF>[^<]*</color>[^<]*$", line);
		}
		Assert.Equal("よう！おいらたちは<color=#FF6565FF>ボム兄弟</color>！戦場へようこそ！", text.text);
	}
}
