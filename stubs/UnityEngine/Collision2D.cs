// Stand-in for Unity's Collision2D (UnityEngine.dll): what OnCollisionEnter2D/Stay2D/Exit2D receive: the other collider and the contact.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collider2D m_Collider;
		internal ContactPoint2D[] m_Contacts;

		public Collider2D collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public int contactCount { get { return m_Contacts.Length; } }

		public ContactPoint2D GetContact(int index) { return m_Contacts[index]; }
	}
}
