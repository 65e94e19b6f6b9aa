/*
 * Exercises the helper libraries directly rather than through game screens. It runs a tween player
 * both ways over one position tween, fetches with the WWW wrapper from the fixture's server and
 * from a socket that never answers, checks how the localizer picks its language, and boots the
 * common dialog, answering it by button and by the back key. Each test owns a GameFixture,
 * disposed by its using declaration. Frames run through Host.Frame or game.WaitFor, so Unity
 * callbacks and deferred work happen between the steps.
 */
using UnityEngine;
using UnityEngine.StandIn;
using uTools;
using Xunit;

// The helper libraries: uTools' tweens, STS.WWW, and the ST framework's localize and dialog
public class LibraryTests
{
	[Fact]
	public void TweenPlayer_moves_its_tweens_to_the_end_and_back_and_calls_each_direction_back()
	{
		using var game = new GameFixture(false);
		GameObject root = new GameObject("Panel");
		TweenPlayer player = root.AddComponent<TweenPlayer>();
		GameObject panel = new GameObject("Slide");
		panel.transform.SetParent(root.transform, false);
		uTweenPosition tween = panel.AddComponent<uTweenPosition>();
		tween.from = new Vector3(0f, 0f, 0f);
		tween.to = new Vector3(300f, 0f, 0f);
		tween.duration = 0.5f;
		// The tween starts disabled so nothing moves until Play_Tween runs; the later check that
		// it is disabled again shows the player switches it off at the end.
		tween.enabled = false;
		int forward = 0, reverse = 0;
		player.Forward = () => forward++;
		player.Revserse = () => reverse++;
		Host.Frame();

		player.Play_Tween(TweenPlayer.direction.Forward);
		Assert.True(game.WaitFor(() => forward == 1, 1f));
		// Checked to 3 decimal places: after the forward run the slide sits at the tween's to
		// value, 300 on x.
		Assert.Equal(300f, panel.transform.localPosition.x, 3);
		Assert.False(tween.enabled);

		player.Play_Tween(TweenPlayer.direction.Reverse);
		Assert.True(game.WaitFor(() => reverse == 1, 1f));
		Assert.Equal(0f, panel.transform.localPosition.x, 3);
	}

	[Fact]
	public void STS_WWW_fetches_and_times_out_on_a_server_that_never_answers()
	{
		using var game = new GameFixture();
		STS.WWW www = new STS.WWW(game.ServerUrl + "bundle/bundle_list.json");
		Assert.True(game.WaitFor(() => !www.keepWaiting, 5f));
		Assert.False(www.isTimeOut);
		Assert.Null(www.error);
		Assert.Equal(File.ReadAllText(Path.Combine(game.ServerData, "bundle", "bundle_list.json")), www.text);

		// Port 0 lets the system pick a free port. The listener queues connections but never reads
		// or replies, so the request can only end by timing out.
		var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		silent.Start();
		STS.WWW never = new STS.WWW("http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/bundle/bundle_list.json");
		// The first wait must end with the request still pending and the second must see it end,
		// which puts the timeout between 29 and 31 seconds of waiting.
		Assert.False(game.WaitFor(() => !never.keepWaiting, 29f));
		Assert.True(game.WaitFor(() => !never.keepWaiting, 2f));
		Assert.True(never.isTimeOut);
		Assert.Equal("Request time out.", never.error);
		silent.Stop();
	}

	[Fact]
	public void ST_Localize_starts_in_the_system_language_and_loads_the_saved_one()
	{
		using var game = new GameFixture(false);

		ST_Localize localize = ST_Singleton<ST_Localize>.GetInstance();
		Assert.Equal(ST.Language.JAPANESE, localize.GetLanguage());
		Assert.Equal("UI/Title_JPN", localize.GetLocalizeResourcePath("UI/Title"));

		// a language saved in a previous run wins over the system's
		UnityEngine.Object.Destroy(localize.gameObject);
		UnityEngine.Object.Destroy(ST_Singleton<ST_GameData>.GetInstance().gameObject);
		// Object.Destroy only takes effect at the end of a frame, so this frame is what lets the
		// next GetInstance build fresh singletons that read PlayerPrefs again.
		Host.Frame();
		PlayerPrefs.SetString("Language", "KOREAN");
		Assert.Equal("UI/Title_KOR", ST_Singleton<ST_Localize>.GetInstance().GetLocalizeResourcePath("UI/Title"));
	}

	[Fact]
	public void ST_UIManager_boots_the_common_dialog_with_its_buttons_and_hands_the_answer_back()
	{
		using var game = new GameFixture(false);
		ST_UIManager ui = ST_Singleton<ST_UIManager>.GetInstance();
		GameObject caller = new GameObject("Caller");

		Assert.True(ui.BootCommonDialogYesNo(caller, "Quit the game?"));
		Assert.True(ui.IsBootCommonDialog());
		// A second boot while the dialog is up is refused, leaving the first message in place.
		Assert.False(ui.BootCommonDialogOK(caller, "again"));
		ST_Dialog dialog = ui.GetMenu<ST_Dialog>("ST_CommonDialog", false);
		Assert.Equal("Quit the game?", dialog.Message.text);
		Assert.False(dialog.transform.Find("OK").gameObject.activeSelf);

		Assert.True(dialog.transform.Find("YES").GetComponent<ST_ButtonAction>().Dispatch());
		Assert.Equal(ST_Dialog.Button.YES, dialog.GetResult());
		Assert.False(ui.IsBootCommonDialog());

		// the back key answers with the first button, NO
		Assert.True(ui.BootCommonDialogYesNo(caller, "Quit the game?"));
		ui.DispatchEscape();
		Assert.Equal(ST_Dialog.Button.NO, dialog.GetResult());
		// The second boot reuses the same dialog instance, so the reference taken earlier reads
		// the new result; escape also hides it.
		Assert.False(dialog.gameObject.activeSelf);
	}
}
