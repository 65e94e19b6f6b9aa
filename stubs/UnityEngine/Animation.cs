// Stand-in for Unity's Animation (UnityEngine.dll), the legacy animation component: holds its clip.
using System.Collections;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
	}
}
