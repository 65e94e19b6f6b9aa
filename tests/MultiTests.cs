/*
 * Walks a host from the lobby through the quest menu's multiplayer entries, a raid boss and its
 * stage, a helper and a deck into the wait room. From there it invites a friend and checks the
 * push packet that goes out.
 */
using Xunit;

// The multiplayer menus up to the wait room, and its friend invite
public class MultiTests
{
	[Fact]
	public void A_host_reaches_the_wait_room_and_invites_a_friend_online_in_a_room()
	{
		using var game = new GameFixture();
		game.BootToLobby();

		game.Do("tap GameSceneController.SetState prefab_ui_quest");
		// Quest menu entry 1 opens the multi menu; its entry 2 and then the host screen's entry 1
		// lead to the raid boss list.
		game.Do("tap Quest_Menu.Btn_Menu 1");
		game.Require(() => GameFixture.Active<Multi_Menu>(), 5, "the multi menu");
		game.Do("tap Multi_Menu.Btn_Menu 2");
		game.Do("tap MultiSelectHost.Btn_Menu 1");
		game.Require(() => GameFixture.Active<MultiBossListItem>(), 5, "the raid bosses");
		Assert.Contains("_bossNameLabel: ホーリーマンティコア", game.Show());

		game.Do("tap MultiBossListItem.OnClickBoss");
		game.Require(() => GameFixture.Active<MultiBossStageListItem>(), 5, "the boss's stages");
		game.Do("tap MultiBossStageListItem.OnClickItem");
		game.Require(() => GameFixture.Active<Item_Helper>(), 10, "the helpers");
		game.Do("touch 500 765");
		game.Require(() => GameFixture.Active<Item_QuestParty>(), 10, "the decks");
		game.Do("tap Quest_Select_Party.Btn_Start");
		game.Require(() => GameFixture.Active<MultiWaitRoom>(), 10, "the wait room");

		string room = game.Show();
		// The host fills the first slot under its own nickname while the second slot is still
		// searching.
		Assert.Contains("Item_WaitUser_1/_nickName: Tester", room);
		Assert.Contains("Item_WaitUser_2/_searching: Searching...", room);
		Assert.Contains("_bossName: レイド：ホーリーマンティコア", room);

		game.Do("tap MultiWaitRoom.OnClickInviteButton");
		game.Require(() => GameFixture.Active<MultiFriendListItem>(), 10, "the friends");
		Assert.Contains("Nickname: Alice", game.Show());

		// Bob, the second listed, waits on a room server (state 4)
		game.Do("touch 570 755");
		// The push carries the host's nickname as its message and the chosen friend's user id,
		// 10003.
		Assert.Equal("sendPushPage message=Tester send_user_id=10003", game.Request("sendPushPage"));
		// Sending the invite closes the friend list.
		game.Require(() => !GameFixture.Active<MultiFriendList>(), 5, "the friend list closed");
	}
}
