// Stand-in for Unity's Canvas (UnityEngine.dll): the root of a UI; holds its sorting (no renderer).
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		// a UI under a canvas of a higher order lies above, and takes the touches first
		public int sortingOrder { get; set; }
	}
}
