// Stand-in for Unity's Texture (UnityEngine.dll): an image asset's size (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		protected Texture() { }
	}
}
