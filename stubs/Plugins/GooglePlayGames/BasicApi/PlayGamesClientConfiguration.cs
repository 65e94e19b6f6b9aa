// Stand-in for the Google Play Games GooglePlayGames.BasicApi.PlayGamesClientConfiguration: the sign-in settings
// SocialServiceManager builds with `new PlayGamesClientConfiguration.Builder().Build()`; it sets none.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}
