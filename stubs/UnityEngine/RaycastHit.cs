// Stand-in for Unity's RaycastHit (UnityEngine.dll): what a 3D ray cast hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;

		public Collider collider { get { return m_Collider; } }
	}
}
