// Stand-in for the Google Play Games player statistics type: named by the game's Stats_LoadPlayerStatsResult
// (namespace Com.Google.Android.Gms.Games.Stats) and IClientImpl (namespace GooglePlayGames), so it lives in
// the global namespace that both see; no member is called.
public class PlayerStats
{
}
