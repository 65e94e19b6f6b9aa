// Stand-in for Unity's BaseInputModule and StandaloneInputModule (UnityEngine.UI.dll): components an EventSystem object carries; the host feeds pointer events.
namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public class StandaloneInputModule : BaseInputModule
	{
	}
}
