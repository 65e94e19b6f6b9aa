// Stand-in for Unity's BaseEventData (UnityEngine.UI.dll): the event data every EventSystem event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}
}
