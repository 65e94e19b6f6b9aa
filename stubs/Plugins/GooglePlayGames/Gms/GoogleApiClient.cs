// Stand-in for the Google Play Games Java binding Com.Google.Android.Gms.Common.Api.GoogleApiClient: named as a
// parameter type by the game's Stats interface (src/Android/.../gpg/Stats.cs); no member is called.
namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient
	{
	}
}
