// Stand-in for Unity's CanvasRenderer (UnityEngine.dll): marks an object drawn by a Canvas (nothing is drawn).
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
	}
}
