// Stand-in for Unity's ParticleSystem (UnityEngine.dll): holds its settings (no particles).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;

		public float duration { get { return m_Duration; } }
		public bool loop { get; set; } = true;
	}
}
