// Stand-in for Unity's BaseEventData (UnityEngine.UI.dll): the event data every EventSystem event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		/// <summary>
		/// The event system is dropped here, unlike Unity, which keeps it for the event's later
		/// use.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}
}
