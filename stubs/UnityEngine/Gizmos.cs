// Stand-in for Unity's Gizmos (UnityEngine.dll): editor drawing; holds the color, draws nothing (no renderer).
namespace UnityEngine
{
	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
