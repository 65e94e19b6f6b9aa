// Stand-in for Unity's ContactPoint2D (UnityEngine.dll): where two 2D colliders touch.
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		internal Vector2 m_Normal;

		// Points from the other collider towards the receiver, as in Unity.
		public Vector2 normal { get { return m_Normal; } }
	}
}
