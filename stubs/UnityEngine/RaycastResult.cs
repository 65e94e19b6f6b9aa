// Stand-in for Unity's RaycastResult (UnityEngine.UI.dll): one object an EventSystem ray cast found under the pointer.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
	}
}
