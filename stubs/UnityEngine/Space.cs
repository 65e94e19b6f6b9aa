// Stand-in for Unity's Space (UnityEngine.dll): world or local coordinates for Transform.Rotate/Translate.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
