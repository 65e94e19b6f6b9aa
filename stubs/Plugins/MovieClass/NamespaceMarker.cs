// Stand-in for the MovieClass namespace: Web_View.cs names it in a `using` line; its `WebView` is one of the
// game's own missing classes (GAPS.md §6), not a plug-in, so only the namespace is made to exist here.
namespace MovieClass
{
	internal static class NamespaceMarker
	{
	}
}
