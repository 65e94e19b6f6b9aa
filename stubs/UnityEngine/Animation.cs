// Stand-in for Unity's Animation (UnityEngine.dll), the legacy animation component: holds its clip and whether it plays;
// a clip plays until its length has passed in game time, and at least until the next frame.
using System.Collections;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;
		string m_Playing;
		float m_StartTime;
		int m_StartFrame;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public bool isPlaying { get { return m_Playing != null && StillPlaying(); } }

		public bool IsPlaying(string name) { return m_Playing == name && StillPlaying(); }

		public bool Play()
		{
			if (m_Clip == null) return false;
			return Play(m_Clip.name);
		}

		public bool Play(string animation)
		{
			m_Playing = animation;
			m_StartTime = Time.time;
			m_StartFrame = Time.frameCount;
			return true;
		}

		public void Stop() { m_Playing = null; }

		bool StillPlaying()
		{
			if (Time.frameCount <= m_StartFrame) return true;
			float length = m_Clip != null && m_Clip.name == m_Playing ? m_Clip.length : 0f;
			return Time.time - m_StartTime < length;
		}

		public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
	}
}
