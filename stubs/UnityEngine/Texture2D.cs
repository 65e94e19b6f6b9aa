// Stand-in for Unity's Texture2D (UnityEngine.dll): a texture whose size, format and pixels are not kept (nothing is drawn).
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		Texture2D() { }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }

		/// <summary>
		/// The color is dropped here; Unity keeps it in the texture's CPU copy, which Apply
		/// uploads.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }

		public void Apply() { }
	}
}
