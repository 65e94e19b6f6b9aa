// Stand-in for Unity's BaseEventData (UnityEngine.UI.dll): the event data every EventSystem event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		bool m_Used;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

		public bool used { get { return m_Used; } }
		public void Use() { m_Used = true; }
		public void Reset() { m_Used = false; }
	}
}
