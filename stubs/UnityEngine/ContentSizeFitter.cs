// Stand-in for Unity's ContentSizeFitter (UnityEngine.UI.dll): holds its fit modes (no layout pass).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
}
