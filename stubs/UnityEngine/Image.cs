// Stand-in for Unity's Image (UnityEngine.UI.dll): a Graphic showing a Sprite; holds its sprite, fill and type (no renderer).
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Filled = 3
		}

		Sprite m_Sprite;
		float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Type type { get; set; } = Type.Simple;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		public float pixelsPerUnit { get { return m_Sprite != null ? m_Sprite.pixelsPerUnit / 100f : 1f; } }

		public float preferredWidth { get { return m_Sprite != null ? m_Sprite.rect.width / pixelsPerUnit : 0f; } }
		public float preferredHeight { get { return m_Sprite != null ? m_Sprite.rect.height / pixelsPerUnit : 0f; } }

		// The sprite's pixel size (Simple and Filled images, as in Unity).
		public override void SetNativeSize()
		{
			if (m_Sprite == null || (type != Type.Simple && type != Type.Filled)) return;
			RectTransform rt = transform as RectTransform;
			if (rt != null) rt.sizeDelta = new Vector2(preferredWidth, preferredHeight);
		}
	}
}
