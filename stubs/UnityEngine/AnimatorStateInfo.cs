// Stand-in for Unity's AnimatorStateInfo and AnimatorClipInfo (UnityEngine.dll): the state an Animator is in, and the clip it plays.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal float m_NormalizedTime;
		internal float m_Length;

		public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }

		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip m_Clip;

		public AnimationClip clip { get { return m_Clip; } }
	}
}
