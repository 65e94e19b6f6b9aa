using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The pinball battle of stage 1 (waves 11, 12, 13 of the server data), entered from the party screen
public class BattleTests
{
	static InGameManager Game { get { return InGameManager.Instance; } }
	static Ball CurrentBall { get { return Game.CurrentBallController.Ball; } }

	// lobby, quest, stage 1, the helper on top, the first deck (balls 101, 102, 103), start; then the ball waits on the flipper
	static void ToBattle(GameFixture game)
	{
		game.StartStage();
		// Both checks are needed, since the scene's name can change before the manager's instance
		// exists.
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene" && InGameManager.Instance != null, 10, "the battle");
		WaitOnFlipper(game);
	}

	static void WaitOnFlipper(GameFixture game)
	{
		// The count comes first, so the && stops before CurrentBallController is read while there
		// are no balls yet.
		game.Require(() => Game.BallControllers.Count > 0 && Game.CurrentBallController.IsActive && CurrentBall.State == BallState.BallPendulum, 15, "the ball on the flipper");
	}

	// how many times the server was sent that packet so far
	static int Sent(GameFixture game, string packet)
	{
		// Requests is also filled by the server's reader thread, hence the lock. The trailing
		// space keeps a packet from matching a longer name that begins with it.
		lock (game.Requests) return game.Requests.Count(x => x.StartsWith(packet + " "));
	}

	static void Kill(MonsterController monster)
	{
		// The damage equals the monster's current HP. The wave tests rely on this one call to kill
		// it.
		monster.Damage(new Damage { Value = monster.Hp });
	}

	// the server data with one table row's field changed
	static void Edit(GameFixture game, string from, string to)
	{
		string file = System.IO.Path.Combine(game.ServerData, "getStaticGameDataPage.json");
		string data = System.IO.File.ReadAllText(file);
		// Checked first, so a data set without that text fails here instead of leaving the test to
		// run on unchanged data. Replace changes every match, not only the first.
		Assert.Contains(from, data);
		System.IO.File.WriteAllText(file, data.Replace(from, to));
	}

	// monster 1001 (both of wave 11) with 100000 HP: no hit kills it
	static void Sturdy(GameFixture game)
	{
		// The atk is part of the match, so only rows with atk 30 and hp 200 are changed.
		Edit(game, "\"atk\":\"30\",\"hp\":\"200\"", "\"atk\":\"30\",\"hp\":\"100000\"");
	}

	[Fact]
	public void The_stage_shows_its_name_and_first_wave_and_a_drag_on_the_flipper_shoots_the_ball_into_the_bumper()
	{
		using var game = new GameFixture();
		game.StartStage();
		game.Require(() => game.Show().Contains("Lb_StageName: 森の門"), 10, "the stage name");
		game.Require(() => game.Show().Contains("Lb_Wave: WAVE 1"), 10, "the first wave");
		WaitOnFlipper(game);

		Assert.Equal(2, Game.StageMapController.CurrentWaveController.monsterList.Count);
		Assert.All(Game.StageMapController.CurrentWaveController.monsterList, m => Assert.Equal(MonsterState.Run, m.GetMonsterState()));
		Assert.Equal(4, Game.BallControllers.Count);

		game.Do("drag 360 300 360 600");
		Assert.Equal(BallState.BallGravity, CurrentBall.State);
		Assert.True(CurrentBall.Velocity.y > 0f);
		game.Require(() => CurrentBall.State == BallState.BallPendulum, 5, "the ball back on the flipper");
		Assert.Equal(5ul, Game.GetScore());
		Assert.Contains("prefab_ui_ingame(Clone)/Lb_Score: 5", game.Show());
	}

	// more drops than the stage's waves have monsters to carry them
	[Fact]
	public void A_stage_with_more_drops_than_monsters_starts()
	{
		using var game = new GameFixture();
		string start = System.IO.File.ReadAllText(System.IO.Path.Combine(game.ServerData, "gameStartPage.json"));
		game.Answer("gameStartPage", start.Replace("\"drop_item_list\":\"4^5\"", "\"drop_item_list\":\"4^5^4^5^4^5^4^5^4^5\""));
		ToBattle(game);
	}

	[Fact]
	public void Each_wave_clears_when_its_monsters_die_and_sends_gameCheckPage_and_the_last_one_clears_the_stage()
	{
		using var game = new GameFixture();
		ToBattle(game);

		for (int wave = 0; wave < 3; wave++) {
			Assert.Equal(wave, Game.StageMapController.CurrentWaveIndex);
			// A copy, so a kill that takes a monster out of monsterList cannot break the loop.
			foreach (MonsterController monster in Game.StageMapController.CurrentWaveController.monsterList.ToArray())
				Kill(monster);
			// The count is cumulative: after wave index 1 it must be 2.
			game.Require(() => Sent(game, "gameCheckPage") == wave + 1, 5, "gameCheckPage of wave " + (wave + 1));
			// The last wave has no next one, so the stage ends and gameEndPage follows.
			if (wave < 2) {
				game.Require(() => Game.StageMapController.CurrentWaveIndex == wave + 1, 10, "wave " + (wave + 2));
				WaitOnFlipper(game);
			}
		}

		game.Require(() => Sent(game, "gameEndPage") == 1, 10, "gameEndPage");
		Assert.StartsWith("gameCheckPage mission_id_list=", game.Request("gameCheckPage"));
		Assert.Equal(3, Sent(game, "gameCheckPage"));
		Assert.Contains("stage_id=1", game.Request("gameEndPage"));
		Assert.True(Game.IsFinishStage);
	}

	[Fact]
	public void A_hit_deals_the_attack_less_defence_times_the_elemental_and_critical_factors()
	{
		using var game = new GameFixture();
		// no chance of a critical by luck
		Edit(game, "\"ball_critical_chance\":\"5\"", "\"ball_critical_chance\":\"0\"");
		Edit(game, "\"ball_critical_chance\":\"10\"", "\"ball_critical_chance\":\"0\"");
		Edit(game, "\"ball_critical_chance\":\"15\"", "\"ball_critical_chance\":\"0\"");
		Sturdy(game);
		ToBattle(game);
		MonsterController fire = Game.StageMapController.CurrentWaveController.monsterList[0];
		Collider2D ballCollider = CurrentBall.GetComponent<Collider2D>();

		// ball 101 (fire) on monster 1001 (fire, defence 5): no elemental factor
		int attack = Game.CurrentBallController.MonsterInfo.att.Value;
		fire.TriggerEnter2D(ballCollider);
		// Damage is attack × 100 / (100 + defence), rounded. With attack 210 and defence 5 that is
		// 210 × 100 / 105 = 200.
		Assert.Equal(fire.MaxHp - Mathf.RoundToInt(attack * 100f / 105f), fire.Hp);

		// the water ball (the second member's button changes balls) on the fire monster: elemental_advantage (ball 1.5)
		game.Do("tap InGameUi.OnClickMemberButton 1");
		game.Require(() => Game.CurrentBallIndex == 1 && CurrentBall.State == BallState.BallPendulum, 5, "the second ball");
		MonsterController other = Game.StageMapController.CurrentWaveController.monsterList[1];
		int waterAttack = Game.CurrentBallController.MonsterInfo.att.Value;
		other.TriggerEnter2D(CurrentBall.GetComponent<Collider2D>());
		// With the same defence and the 1.5 factor, an attack of 210 gives 200 × 1.5 = 300.
		Assert.Equal(other.MaxHp - Mathf.RoundToInt(waterAttack * 100f / 105f * 1.5f), other.Hp);
		Assert.Contains("prefab_eff_ui_weakness(Clone)", Hierarchy());
	}

	static string Hierarchy()
	{
		System.Text.StringBuilder names = new System.Text.StringBuilder();
		foreach (EffectController effect in UnityEngine.Object.FindObjectsOfType<EffectController>())
			names.Append(effect.name).Append('\n');
		return names.ToString();
	}

	[Fact]
	public void Hits_in_a_row_raise_the_combo_and_the_score_bonus()
	{
		using var game = new GameFixture();
		Sturdy(game);
		ToBattle(game);
		MonsterController monster = Game.StageMapController.CurrentWaveController.monsterList[0];
		Collider2D ballCollider = CurrentBall.GetComponent<Collider2D>();

		// hit score 10 times the bonus: 1 + 0.1 a combo (score_combo_bonus), up to 2.0
		monster.TriggerEnter2D(ballCollider);
		// The first hit scores 10 × 1.1 = 11, and the tenth scores 10 × 2.0 = 20.
		Assert.Equal(1, Game.Combo);
		Assert.Contains("prefab_eff_ui_Score(Clone)/Lb_Score: 11", game.Show());
		for (int i = 2; i <= 10; i++)
			monster.TriggerEnter2D(ballCollider);

		// the ball lies on the flipper: each hit's score is banked at once; the tenth scores twice the hit score
		Assert.Equal(10, Game.Combo);
		string screen = game.Show();
		Assert.Contains("prefab_eff_ui_ScoreBonus(Clone)/Lb_Bonus: x2", screen);
		Assert.Contains("prefab_eff_ui_Score(Clone)/Lb_Score: 20", screen);
		// 11 + 12 + … + 20 = 155.
		Assert.Equal(11ul + 12 + 13 + 14 + 15 + 16 + 17 + 18 + 19 + 20, Game.GetScore());

		// the combo ends 3 s after the last hit and the bonus goes
		game.Do("wait 3.5");
		Assert.Equal(0, Game.Combo);
		Assert.DoesNotContain("Lb_Bonus: x2", game.Show());
	}

	[Fact]
	public void A_warp_hole_moves_the_ball_to_its_exit()
	{
		using var game = new GameFixture();
		// the stage begins with wave 12: the warp hole's entrance at (-2.5, -1.5), its exit at (1.5, 1.5)
		Edit(game, "\"background_id\":\"1\",\"wave_list\":\"11^12^13\"", "\"background_id\":\"1\",\"wave_list\":\"12^13\"");
		ToBattle(game);
		Vector3 exit = new Vector3(1.5f, 1.5f, 0f);

		// a drag up and left shoots the ball from the flipper's middle into the entrance
		Assert.True(Mathf.Abs(CurrentBall.Position.x) < 0.1f);
		game.Do("drag 360 300 110 610");
		Assert.True(game.WaitFor(() => game.Show().Contains("Lb_StateMessage: ワープホール！"), 2));

		// A 1-unit margin covers the frames the ball moves on after the warp, before this check.
		Assert.True(Vector3.Distance(exit, CurrentBall.Position) < 1f, "the ball at " + CurrentBall.Position);
	}

	[Fact]
	public void A_full_skill_gauge_fires_the_ball_skill_on_the_monsters()
	{
		using var game = new GameFixture();
		ToBattle(game);

		// each kill sends a skill orb: from the start's 0.75 four orbs fill the first member's gauge
		for (int wave = 0; wave < 2; wave++) {
			foreach (MonsterController monster in Game.StageMapController.CurrentWaveController.monsterList.ToArray())
				Kill(monster);
			game.Require(() => Game.StageMapController.CurrentWaveIndex == wave + 1, 10, "wave " + (wave + 2));
			WaitOnFlipper(game);
		}
		// Adding 0 is used here only to read member 0's gauge.
		game.Require(() => InGameScene.Instance.InGameUi.AddSkillGauge(0, 0f) >= 1f, 5, "the full gauge");
		MonsterController[] monsters = Game.StageMapController.CurrentWaveController.monsterList.ToArray();

		game.Do("tap InGameUi.OnClickMemberButton 0");
		// The game pauses at once on the tap, for the cut-in.
		Assert.True(Game.pauseGame);
		game.Require(() => game.Show().Contains("Lb_SkillTitle: ファイアバレット"), 2, "the skill's cut-in");
		game.Require(() => monsters.Any(m => m.Hp < m.MaxHp), 5, "a monster hit by the skill");
		// its hits may be critical (a random roll): enough, on the last wave, to end the stage
		game.Require(() => !Game.pauseGame || monsters.All(m => !m.IsLive), 5, "the game going on");
	}

	// stage 2, the second of the zone's list (its item's selection as a tap): wave 11, then zone boss 2002 (a homing shot,
	// skill 32, of 400 damage every 3 s) with a monster 1002; wave 11 killed, the boss's WARNING and summons, the ball on the flipper
	static MonsterController ToZoneBoss(GameFixture game)
	{
		game.StartStage("tap ZoneListItem.OnSelectStage 2");
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene" && InGameManager.Instance != null, 10, "the battle");
		WaitOnFlipper(game);
		foreach (MonsterController monster in Game.StageMapController.CurrentWaveController.monsterList.ToArray())
			Kill(monster);
		game.Require(() => game.Show().Contains("Lb_Warning: WARNING"), 10, "the boss's warning");
		Assert.Equal(MonsterType.ZoneBoss, Game.StageMapController.CurrentWaveController.WaveType);
		MonsterController boss = Game.StageMapController.CurrentWaveController.monsterList[0];
		Assert.Equal(2002, boss.MonsterId);
		game.Require(() => boss.IsActive && boss.GetMonsterState() == MonsterState.Run, 10, "the boss summoned");
		WaitOnFlipper(game);
		return boss;
	}

	[Fact]
	public void A_ball_through_the_boss_weak_point_then_into_the_boss_deals_a_weak_point_hit_and_the_point_returns_after_the_cool_time()
	{
		using var game = new GameFixture();
		MonsterController boss = ToZoneBoss(game);
		Assert.Single(Weakpoints(game));
		Damage hit = null;
		// The ?? keeps only the first hit, so later hits cannot overwrite the one checked.
		boss.OnDamageEvent += (unit, damage) => hit = hit ?? damage;
		int attack = Game.CurrentBallController.MonsterInfo.att.Value;

		// the ball at rest in the flipper's middle, a drag a little to the left: through the weak point below the boss, into the boss
		game.Do("wait 3");
		game.Do("drag 360 300 320 600");
		game.Require(() => hit != null, 3, "the ball's hit on the boss");
		Assert.True(hit.IsWeakPoint && hit.IsCritical);
		// critical: damage_factor critical (ball 2.0) on the attack less the boss's defence (20)
		Assert.Equal(Mathf.RoundToInt(attack * 100f / 120f * 2.0f), hit.Value);
		Assert.Contains("prefab_eff_ui_sniping(Clone)/Lb_Sniping: SNIPING!", game.Show());

		// the point ends (ani_weakpoint_die calls Finish) and shows again after the cool time, 5 s
		game.Require(() => Weakpoints(game).Length == 0, 1, "the weak point's end");
		// 4.5 s is still inside the 5 s cool time. The next Require allows 1 s more, past it.
		game.Do("wait 4.5");
		Assert.Empty(Weakpoints(game));
		game.Require(() => Weakpoints(game).Length == 1, 1, "the weak point again");
		Assert.Contains("monster_2002(Clone)/prefab_eff_weakpoint(Clone)/Lb_Weakpoint: WEAK POINT", game.Show());
	}

	// stage 6 of zone 4: wave 11, then the multi-part boss Behemoth 3002 (1200 HP) whose parts 3011-3014 (300 HP each) show one at a time
	[Fact]
	public void A_hit_on_the_Behemoth_lowers_its_part_and_the_boss_each_part_down_brings_the_next_and_the_stage_clears_after_the_boss_bonus()
	{
		using var game = new GameFixture();
		game.StartStage("tap ZoneListItem.OnSelectStage 6");
		game.Require(() => SceneManager.GetActiveScene().name == "InGameScene" && InGameManager.Instance != null, 10, "the battle");
		WaitOnFlipper(game);
		foreach (MonsterController monster in Game.StageMapController.CurrentWaveController.monsterList.ToArray())
			Kill(monster);
		game.Require(() => Game.StageMapController.CurrentWaveIndex == 1, 10, "the boss wave");
		WaitOnFlipper(game);
		Assert.Equal(MonsterType.MultiBoss, Game.StageMapController.CurrentWaveController.WaveType);
		MonsterGroupController boss = (MonsterGroupController)Game.StageMapController.CurrentWaveController.monsterList[0];
		MonsterPartController[] parts = boss.GetComponentsInChildren<MonsterPartController>(true);
		Assert.Equal(new[] { 3011, 3012, 3013, 3014 }, parts.Select(p => p.MonsterId));
		Assert.Equal(new[] { true, false, false, false }, parts.Select(p => p.IsActive));

		// a shot straight up hits the head: the head and the boss lose the hit's damage
		game.Do("drag 360 300 360 600");
		game.Require(() => parts[0].Hp < parts[0].MaxHp, 3, "the head hit");
		// The boss loses exactly what the head lost.
		Assert.Equal(boss.MaxHp - (parts[0].MaxHp - parts[0].Hp), boss.Hp);

		// a part brought down makes way (prefab_eff_multiboss_partmove) for the next one
		for (int i = 0; i < 3; i++) {
			Kill(parts[i]);
			// The lambda reads i while Require runs, before the loop moves on.
			game.Require(() => parts[i + 1].IsActive && boss.GroupState == MonsterGroupState.IDLE, 3, "part " + parts[i + 1].MonsterId);
			Assert.False(parts[i].IsActive);
			Assert.Contains("prefab_eff_multiboss_partmove(Clone)", Hierarchy());
		}
		// The head's hit and kill together take 300, as do parts 2 and 3: 1200 − 900 = 300.
		Assert.Equal(300, boss.Hp);

		// the last part down brings the boss down: its bonus (TOUCH ME!) for 3 s, then the stage clears
		Kill(parts[3]);
		Assert.Equal(MonsterGroupState.GROGGY, boss.GroupState);
		game.Require(() => game.Show().Contains("prefab_eff_behemoth_touchme(Clone)/Lb_TouchMe: TOUCH ME!"), 2, "the boss's bonus");
		game.Do("wait 2");
		// During the bonus only the first wave's check has been sent. The boss wave's check comes
		// at FINISH.
		Assert.Equal(1, Sent(game, "gameCheckPage"));
		game.Require(() => boss.GroupState == MonsterGroupState.FINISH, 2, "the bonus's end");
		game.Require(() => Sent(game, "gameEndPage") == 1, 10, "gameEndPage");
		Assert.Contains("stage_id=6", game.Request("gameEndPage"));
		Assert.Equal(2, Sent(game, "gameCheckPage"));
		Assert.True(Game.IsFinishStage);
	}

	static string[] Weakpoints(GameFixture game)
	{
		return game.Show().Split('\n').Where(line => line.Contains("Lb_Weakpoint")).ToArray();
	}

	static float HpGauge(int member)
	{
		return GameObject.Find("Members/Member_" + member + "/HpGauge").GetComponent<UnityEngine.UI.Image>().fillAmount;
	}

	[Fact]
	public void The_zone_boss_wave_summons_the_boss_whose_timed_shot_lowers_the_ball_HP()
	{
		using var game = new GameFixture();
		MonsterController boss = ToZoneBoss(game);
		Ball ball = CurrentBall;
		int hp = ball.Hp;

		game.Require(() => ball.Hp < hp, 6, "the boss's shot");
		// Require stops at the first drop, so exactly one shot's 400 has landed.
		Assert.Equal(hp - 400, ball.Hp);
		// Compared to 3 decimal places.
		Assert.Equal((float)ball.Hp / ball.MaxHp, HpGauge(Game.CurrentBallIndex), 3);
		Assert.True(boss.IsLive);
	}

	[Fact]
	public void Balls_brought_down_by_the_zone_boss_open_the_continue_screen()
	{
		using var game = new GameFixture();
		ToZoneBoss(game);

		// 90 s of game time allows the timed shots to bring down every ball.
		game.Require(() => GameFixture.Active<ContinueUi>(), 90, "the continue screen");
		Assert.All(Game.BallControllers, b => Assert.False(b.Ball.IsLive));
		Assert.Equal(0f, HpGauge(0));
	}
}
