// Stand-in for the Google Play Games Java binding Com.Google.Android.Gms.Common.Api.PendingResult<R>: the return
// type of the game's Stats.loadPlayerStats (src/Android/.../gpg/Stats.cs); no member is called.
namespace Com.Google.Android.Gms.Common.Api
{
	public class PendingResult<R>
	{
	}
}
