// Stand-in for Unity's Renderer, SpriteRenderer and MeshRenderer (UnityEngine.dll): hold their material, sorting and sprite (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;
		Material m_Instance;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";

		// Its own copy of the shared material, made on first use, as in Unity.
		public Material material
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = m_Material != null ? new Material(m_Material) : (Material)System.Activator.CreateInstance(typeof(Material), true);
					m_Material = m_Instance;
				}
				return m_Instance;
			}
			set { m_Material = value; m_Instance = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public sealed class MeshRenderer : Renderer
	{
	}
}
