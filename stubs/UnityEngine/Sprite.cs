// Stand-in for Unity's Sprite (UnityEngine.dll): a rectangle of a texture (a loaded placeholder has no texture and an empty rect).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		float m_PixelsPerUnit = 100f;

		Sprite() { }

		public Rect rect { get; }
		public Texture2D texture { get; }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
	}
}
