// Stand-in for Unity's CanvasScaler (UnityEngine.UI.dll): holds the reference resolution the UI was laid out for.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
