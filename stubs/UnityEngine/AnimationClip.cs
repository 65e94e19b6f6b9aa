// Stand-in for Unity's AnimationClip and RuntimeAnimatorController (UnityEngine.dll): a clip's name and length, and the clips of a controller.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		[SerializeField] float m_Length = 0f;

		public AnimationClip() { }

		public float length { get { return m_Length; } }
	}

	public class RuntimeAnimatorController : Object
	{
		[SerializeField] AnimationClip[] m_AnimationClips = new AnimationClip[0];

		protected RuntimeAnimatorController() { }

		public AnimationClip[] animationClips { get { return m_AnimationClips; } }
	}
}
