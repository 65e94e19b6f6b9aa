// Stand-in for Unity's TextureFormat (UnityEngine.dll): the pixel formats, with Unity's values.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}
}
