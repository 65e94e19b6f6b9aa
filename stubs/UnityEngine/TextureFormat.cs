// Stand-in for Unity's TextureFormat (UnityEngine.dll): the pixel formats, with Unity's values.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32 = 4,
		ARGB32 = 5
	}
}
