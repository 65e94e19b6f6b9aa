// Stand-in for Unity's Collision2D (UnityEngine.dll): what OnCollisionEnter2D/Stay2D/Exit2D receive: the other collider and the contact.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collider2D m_Collider;
		internal Collider2D m_OtherCollider;
		internal Vector2 m_RelativeVelocity;
		internal ContactPoint2D[] m_Contacts;

		public Collider2D collider { get { return m_Collider; } }
		public Collider2D otherCollider { get { return m_OtherCollider; } }
		public Rigidbody2D rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Rigidbody2D otherRigidbody { get { return m_OtherCollider != null ? m_OtherCollider.attachedRigidbody : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
		public bool enabled { get { return true; } }
		public ContactPoint2D[] contacts { get { return m_Contacts; } }
		public int contactCount { get { return m_Contacts.Length; } }

		public ContactPoint2D GetContact(int index) { return m_Contacts[index]; }
	}
}
