// Stand-in for Unity's ParticleSystem (UnityEngine.dll): holds its settings and whether it plays (no particles);
// it plays for its duration in game time (for ever when it loops), and at least until the next frame.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 5f;
		bool m_Playing;
		float m_StartTime;
		int m_StartFrame;

		public float duration { get { return m_Duration; } }
		public bool loop { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop || Time.frameCount <= m_StartFrame) return true;
				return Time.time - m_StartTime < m_Duration;
			}
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_Playing = true;
			m_StartTime = Time.time;
			m_StartFrame = Time.frameCount;
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (p != this) p.Play(false);
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_Playing = false;
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (p != this) p.Stop(false);
		}
	}
}
