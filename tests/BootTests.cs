using UnityEngine.SceneManagement;
using Xunit;

// The boot through the server stand-in, its error and update dialogs, and the return codes that open popups
public class BootTests
{
	[Fact]
	public void Boot_loads_the_tables_and_reaches_GameScene()
	{
		using var game = new GameFixture();

		game.Boot();

		Assert.Contains("DALTALOR", game.Show());
		game.Require(() => SceneManager.GetActiveScene().name == "GameScene", 60, "GameScene");
		Assert.True(Singletone<DataTableManager>.Instance.Load_Check);
		Assert.True(game.WaitFor(() => GameFixture.Active<Popup_Agree>(), 5));
	}

	[Fact]
	public void With_the_server_stopped_the_error_dialog_opens_and_a_retry_goes_on_once_it_runs()
	{
		// With startServer false nothing listens on the fixture's port yet, so the boot's first
		// request fails, while the settings already hold that port's URL.
		using var game = new GameFixture(startServer: false);

		game.Boot();
		game.Require(() => GameFixture.Active<Dlg_Awake_Popup>(), 10, "the error dialog");
		Assert.Contains("通信エラー", game.Show());

		game.StartServer();
		game.Do("click Btn_Retry");

		// Checked straight after the click with no WaitFor between them, so the dialog must close
		// within the click's own command.
		Assert.False(GameFixture.Active<Dlg_Awake_Popup>());
		game.Require(() => SceneManager.GetActiveScene().name == "GameScene", 30, "GameScene");
	}

	[Fact]
	public void A_newer_CurrentVer_opens_the_update_dialog_and_no_goes_on()
	{
		using var game = new GameFixture();
		int build = BumperSettings.GetInstance().VersionCode;
		// CurrentVer is one above the build's VersionCode while MinVer equals it; with build 10
		// the answer says 11 and 10, so the dialog offers an update that No can decline.
		game.Answer("getAppStartInfo", "{\"retcode\":\"1\",\"GameServerURL\":\"{server}\",\"BundleURL\":\"{server}bundle/\",\"CurrentVer\":\"" + (build + 1)
			+ "\",\"MinVer\":\"" + build + "\",\"GameClientURL\":\"{server}store\"}");

		game.Boot();
		game.Require(() => GameFixture.Active<YesNoPopUp>(), 10, "the update dialog");
		Assert.Contains("新しいバージョンがあります", game.Show());

		game.Do("click Btn_No");
		game.Require(() => SceneManager.GetActiveScene().name == "GameScene", 30, "GameScene");
	}

	[Fact]
	public void Maintenance_at_boot_opens_the_maintenance_dialog()
	{
		using var game = new GameFixture();
		// The whole answer is this retcode with no other fields, and the boot must still reach the
		// maintenance dialog.
		game.Answer("getAppStartInfo", "{\"retcode\":\"-4\"}");

		game.Boot();

		game.Require(() => GameFixture.Active<Dlg_Awake_Popup>(), 10, "the maintenance dialog");
		Assert.Contains("メンテナンス中", game.Show());
	}

	[Fact]
	public void Tapping_the_title_opens_the_lobby_with_the_notices_and_the_login_bonus()
	{
		using var game = new GameFixture();
		// BootToTitle stores agreed terms and a UUID in PlayerPrefs before booting, so no terms or
		// nickname popup comes first.
		game.BootToTitle();

		game.Do("click Btn_Title");

		game.Require(() => GameFixture.Active<Popup_Notice>(), 10, "the notice list");
		string lobby = game.Show();
		Assert.Contains("prefab_ui_lobby_profile/_userNameFieldLabel: Tester", lobby);
		Assert.Contains("prefab_ui_lobby_middle(Clone)/_ballNameLebel", lobby);
		Assert.Contains("notice_title: Welcome to Bumper", lobby);
		// The notice is confirmed first; only then is the daily reward text shown, and after its
		// confirm no BasePopUpFrame is left.
		game.Do("tap Popup_Notice.OnClickConfirmButton");
		Assert.Contains("Day_1/Amount: 500", game.Show());
		game.Do("tap Popup_Daily_Reward.OnClickConfirmButton");
		Assert.False(GameFixture.Active<BasePopUpFrame>());
	}

	[Fact]
	public void Maintenance_in_the_lobby_opens_the_server_check_popup()
	{
		using var game = new GameFixture();
		game.BootToTitle();
		// Set after BootToTitle, so the boot's own requests get the data set's answers and only
		// the lobby call after the title tap gets this one.
		game.Answer("getTotalLobbyCallPage", "{\"retcode\":\"-4\"}");

		game.Do("click Btn_Title");

		game.Require(() => GameFixture.Active<ConfirmPopUp>(), 10, "the server check popup");
		Assert.Contains("サーバーメンテナンス中です", game.Show());
	}

	[Fact]
	public void A_new_user_joins_with_a_nickname_and_the_next_start_logs_in_as_that_user()
	{
		using var game = new GameFixture();
		game.BootToNickname();

		game.Do("type InputField_Nickname Hero");
		game.Do("click Btn_Join");

		game.Require(() => GameFixture.Active<Pnl_Title>(), 10, "the title");
		Assert.False(GameFixture.Active<Popup_Nickname>());

		// Restart resets the engine and singletons but keeps the fixture's player folder and
		// server, so the name can only come back from what the join left there.
		game.Restart();
		game.Require(() => GameFixture.Active<Pnl_Title>(), 60, "the title");
		Assert.Equal("Hero", UserDataManager.Name.Value);
	}
}
