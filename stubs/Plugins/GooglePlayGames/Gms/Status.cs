// Stand-in for the Google Play Games Java binding Com.Google.Android.Gms.Common.Api.Status: the type that
// the game's Result interface (src/Android/.../gpg/Result.cs) returns; the game reads nothing from it.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
