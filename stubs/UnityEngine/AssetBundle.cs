// Stand-in for Unity's AssetBundle (UnityEngine.dll): a downloaded bundle, which the game keeps by name (it loads nothing from it).
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return binary == null ? null : new AssetBundle();
		}
	}
}
