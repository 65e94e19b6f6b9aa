// Stand-in for the Google Play Games GooglePlayGames.BasicApi.CommonStatusCodes: the status passed to the
// callbacks the game's TokenClient and IClientImpl declare; the game names no value.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
	}
}
