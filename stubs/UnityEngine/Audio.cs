// Stand-in for Unity's AudioClip and AudioSource (UnityEngine.dll): a clip's length, and a source that holds its state
// (no sound): it plays until the clip's length has passed in game time, and at least until the next frame. Play and Stop print
// a line ("[Audio] play BGM <clip>", a looping source being the music, else "effect"), as the web view prints its pages.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_Length = 0f;

		AudioClip() { }

		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartTime;
		int m_StartFrame;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				if (loop || Time.frameCount <= m_StartFrame) return true;
				return Time.time - m_StartTime < clip.length;
			}
		}

		public void Play()
		{
			Debug.Log("[Audio] play " + (loop ? "BGM " : "effect ") + (clip != null ? clip.name : "(no clip)"));
			m_Playing = true;
			m_StartTime = Time.time;
			m_StartFrame = Time.frameCount;
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("[Audio] stop " + (loop ? "BGM " : "effect ") + clip.name);
			m_Playing = false;
		}
	}
}
