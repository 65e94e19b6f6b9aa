// Stand-in for Unity's ContactPoint2D (UnityEngine.dll): where two 2D colliders touch.
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		internal Vector2 m_Point;
		internal Vector2 m_Normal;
		internal Vector2 m_RelativeVelocity;
		internal Collider2D m_Collider;
		internal Collider2D m_OtherCollider;

		// Points from collider (the other) towards otherCollider (the receiver), as in Unity.
		public Vector2 normal { get { return m_Normal; } }
	}
}
