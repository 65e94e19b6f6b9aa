// Stand-in for Unity's AnimationClip, AnimationEvent and RuntimeAnimatorController (UnityEngine.dll): a clip's name, length and events
// (the function each one calls), and the clips of a controller.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		[SerializeField] float m_Length = 0f;
		[SerializeField] AnimationEvent[] m_Events = new AnimationEvent[0];

		public AnimationClip() { }

		public float length { get { return m_Length; } }

		public AnimationEvent[] events { get { return m_Events; } set { m_Events = value; } }
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; } = "";
	}

	public class RuntimeAnimatorController : Object
	{
		[SerializeField] AnimationClip[] m_AnimationClips = new AnimationClip[0];

		protected RuntimeAnimatorController() { }

		public AnimationClip[] animationClips { get { return m_AnimationClips; } }
	}
}
