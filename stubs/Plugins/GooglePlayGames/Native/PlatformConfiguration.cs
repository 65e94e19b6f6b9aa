// Stand-in for the Google Play Games GooglePlayGames.Native.PInvoke.PlatformConfiguration: the return type of
// the game's IClientImpl.CreatePlatformConfiguration (src/Android/.../Homemade/Constants.cs); no member is called.
namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
