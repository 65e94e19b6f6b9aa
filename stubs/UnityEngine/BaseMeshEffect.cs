// Stand-in for Unity's BaseMeshEffect (UnityEngine.UI.dll): a component that edits its Graphic's mesh in ModifyMesh (no renderer calls it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
