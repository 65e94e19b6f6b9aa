// Stand-in for Unity's GUI (UnityEngine.dll): the immediate-mode GUI color; drawing does nothing (no renderer).
namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image) { }
	}
}
