// Stand-in for Unity's Canvas (UnityEngine.dll): the root of a UI; holds its sorting (no renderer).
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
