// Stand-in for Unity's LayoutElement (UnityEngine.UI.dll): holds the sizes it asks a layout group for (no layout pass).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
}
