// Stand-in for the Google Play Games Java binding Stats_LoadPlayerStatsResultObject: the type argument of the
// PendingResult that the game's Stats interface returns (src/Android/.../gpg/Stats.cs); no member is called.
namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
