// Stand-in for the Google Play Games GooglePlayGames.BasicApi.Multiplayer.Invitation: the parameter type of the
// game's InvitationReceivedDelegate (src/Android/.../IRealTimeMultiplayerClient.cs); no member is called.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
