// Stand-in for Unity's Sprite (UnityEngine.dll): a rectangle of a texture (a loaded placeholder has no texture and an empty rect).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Rect m_Rect;
		Texture2D m_Texture;
		Vector2 m_Pivot;
		float m_PixelsPerUnit = 100f;

		Sprite() { }

		public Rect rect { get { return m_Rect; } }
		public Texture2D texture { get { return m_Texture; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		// pivot is relative to the rect (0..1), stored in pixels as Unity does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.m_Texture = texture;
			s.m_Rect = rect;
			s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.m_PixelsPerUnit = pixelsPerUnit;
			return s;
		}
	}
}
