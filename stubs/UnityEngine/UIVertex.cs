// Stand-in for Unity's UIVertex (UnityEngine.dll): one vertex of a UI mesh.
namespace UnityEngine
{
	public struct UIVertex
	{
		/// <summary>
		/// Color only; Unity's UIVertex also has position, normal and UVs.
		/// </summary>
		public Color32 color;
	}
}
