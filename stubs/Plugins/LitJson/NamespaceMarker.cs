// Stand-in for the LitJson library namespace: the game names it only in `using` lines and calls none of its members,
// so an empty internal class is all that makes the namespace exist.
namespace LitJson
{
	internal static class NamespaceMarker
	{
	}
}
