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

		public Vector2 point { get { return m_Point; } }
		// Points from collider (the other) towards otherCollider (the receiver), as in Unity.
		public Vector2 normal { get { return m_Normal; } }
		public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
		public Collider2D collider { get { return m_Collider; } }
		public Collider2D otherCollider { get { return m_OtherCollider; } }
		public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Rigidbody2D otherRigidbody { get { return m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null; } }
	}
}
