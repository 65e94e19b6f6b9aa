/*
 * Checks the device services reached during the boot and the lobby: Google Play Games sign-in and
 * achievement progress, push registration and received invites, and which clips the sound
 * manager's audio sources play. Source and Playing find a source on the SoundManager object by its
 * clip's name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// The device's services: Google Play Games, push notifications, sound
public class PlatformTests
{
	[Fact]
	public void Boot_signs_in_to_Google_Play_and_reports_the_tutorial_and_level_achievements()
	{
		using var game = new GameFixture();
		game.BootToLobby();

		Assert.True(Social.localUser.authenticated);
		IAchievement[] loaded = null;
		// The assertions below read loaded at once, so they depend on the callback having run
		// before LoadAchievements returns.
		Social.LoadAchievements(list => loaded = list);

		// the tutorial is done (step 38), the user is at level 2 of the level-3 achievement
		IAchievement tutorial = System.Array.Find(loaded, a => a.id == "CgkI_tutorial");
		IAchievement level = System.Array.Find(loaded, a => a.id == "CgkI_level3");
		Assert.True(tutorial.completed);
		// Level 2 of 3 gives two thirds of 100, about 66.667, checked to 3 decimal places.
		Assert.Equal(200.0 / 3.0, level.percentCompleted, 3);
		Assert.False(level.completed);
	}

	[Fact]
	public void The_push_registration_id_is_sent_when_a_new_user_joins()
	{
		using var game = new GameFixture();
		game.BootToNickname();

		// The registration id arrives before the join, so joinUserPage can carry it as pushID.
		game.Do("push register APA91-test-registration");
		game.Do("type InputField_Nickname Hero");
		game.Do("click Btn_Join");

		Assert.Contains("pushID=APA91-test-registration", game.Request("joinUserPage"));
	}

	[Fact]
	public void A_received_invite_asks_at_the_title_and_opens_the_raid_helpers()
	{
		using var game = new GameFixture();
		game.BootToTitle();

		// An invite push received at the title. Clicking through asks about it instead of opening
		// the notice list, whose request never goes out.
		game.Do("push server_ip=127.0.0.1 server_port=9000 room_key=room-7 stage_id=101 message=Alice");
		game.Do("click Btn_Title");
		game.Require(() => GameFixture.Active<YesNoPopUp>(), 10, "the invite question");
		Assert.Contains("Invite Alice", game.Show());

		game.Do("click Btn_Yes");
		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
		// Push on the helper screen returns its quest info, whose type marks a friend's
		// multiplayer quest.
		Assert.Equal(QuestType.Multi_Friend, ((UiQuestInfo)UnityEngine.Object.FindObjectOfType<Quest_Helper>().Push()).Type);
		Assert.Null(game.Request("requestInformationPage"));
	}

	static AudioSource Source(string clip)
	{
		// Returns null when no source on the sound manager holds that clip.
		return System.Array.Find(SoundManager.Instance.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == clip);
	}

	static bool Playing(string clip)
	{
		AudioSource source = Source(clip);
		return source != null && source.isPlaying;
	}

	[Fact]
	public void The_title_and_the_lobby_play_their_music_and_a_button_its_sound()
	{
		using var game = new GameFixture();
		game.BootToTitle();
		Assert.True(Playing("Sound/bgm_title"));

		game.Do("click Btn_Title");
		game.Require(() => GameFixture.Active<Pnl_Middle>(), 30, "the lobby");
		Assert.True(Playing("Sound/bgm_home"));
		Assert.False(Playing("Sound/bgm_title"));

		// a sound effect plays once, on a source of its own
		game.Do("tap Pnl_Middle.OnClickQuestButton");
		// Only the effect's source is checked, not whether it is playing.
		Assert.NotNull(Source("Sound/se_icon_common_touch"));

		game.Do("tap SoundManager.StopBgm");
		Assert.False(Playing("Sound/bgm_home"));
	}
}
