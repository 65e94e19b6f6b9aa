// Stand-in for Unity's Texture2D (UnityEngine.dll): a texture's size and format; its pixels are not kept (nothing is drawn; a loaded placeholder is 0x0).
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		Texture2D() { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

		public void SetPixel(int x, int y, Color color) { }

		public void Apply() { }
	}
}
