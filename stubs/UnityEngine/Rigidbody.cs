// Stand-in for Unity's Rigidbody (UnityEngine.dll): a 3D body; holds its settings (no 3D simulation).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
	}
}
