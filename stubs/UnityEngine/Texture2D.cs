// Stand-in for Unity's Texture2D (UnityEngine.dll): a texture whose pixels are held in memory (a loaded placeholder is 0x0).
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		Color[] m_Pixels = new Color[0];

		Texture2D() { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			this.format = format;
			m_Pixels = new Color[width * height];
		}

		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

		// Outside the texture the coordinates repeat, as with Unity's default wrap mode.
		public void SetPixel(int x, int y, Color color)
		{
			if (m_Pixels.Length == 0) return;
			m_Pixels[Index(x, y)] = color;
		}

		public void Apply() { }

		int Index(int x, int y)
		{
			x = ((x % m_Width) + m_Width) % m_Width;
			y = ((y % m_Height) + m_Height) % m_Height;
			return y * m_Width + x;
		}
	}
}
