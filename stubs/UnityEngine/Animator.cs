// Stand-in for Unity's Animator (UnityEngine.dll): holds its parameters and the state last played (there is no state machine:
// SetBool/SetTrigger change only the parameters). A state counts as finished (normalizedTime 1) one frame after it starts.
// The StateMachineBehaviours (serialized m_Behaviours) get OnStateExit/OnStateEnter when Play changes the state.
// Enabled, it plays the controller's first clip (its default state); a clip's events are sent (SendMessage) to the object when its state finishes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

		[SerializeField] RuntimeAnimatorController m_Controller;
		[SerializeField] List<StateMachineBehaviour> m_Behaviours = new List<StateMachineBehaviour>();

		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();

		string m_State = "";
		int m_StartFrame = Time.frameCount;
		float m_StartTime;
		bool m_EventsSent;

		public float speed { get; set; } = 1f;

		// A blank controller (no clips) when none was assigned.
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get
			{
				if ((object)m_Controller == null) m_Controller = (RuntimeAnimatorController)System.Activator.CreateInstance(typeof(RuntimeAnimatorController), true);
				return m_Controller;
			}
			set { m_Controller = value; }
		}

		// CRC-32 of the name, the hash Unity uses.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			int hash = (int)~crc;
			s_Names[hash] = name;
			return hash;
		}

		/// <summary>
		/// Any name is taken as the state, even one with no clip; Unity warns and stays put for a
		/// state its controller lacks.
		/// </summary>
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			StringToHash(stateName);
			string old = m_State;
			m_State = stateName;
			m_StartFrame = Time.frameCount;
			m_StartTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			m_EventsSent = false;
			if (old != stateName) ChangeState(old);
		}

		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }

		// 0 replays the current state; otherwise the hash must be of a name played, hashed, or of a clip of the controller.
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			if (stateNameHash == 0)
			{
				Play(m_State, layer, normalizedTime);
				return;
			}
			foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
				if (clip != null) StringToHash(clip.name);
			string name;
			if (!s_Names.TryGetValue(stateNameHash, out name))
			{
				Debug.LogWarning("Animator.GotoState: State could not be found");
				return;
			}
			Play(name, layer, normalizedTime);
		}

		void OnEnable()
		{
			AnimationClip[] clips = runtimeAnimatorController.animationClips;
			if (clips.Length > 0 && clips[0] != null) Play(clips[0].name);
		}

		void Update()
		{
			AnimationClip clip = ClipOf(m_State);
			if (m_EventsSent || clip == null || speed == 0f || Time.frameCount <= m_StartFrame) return;
			m_EventsSent = true;
			foreach (AnimationEvent e in clip.events)
				if (e != null) gameObject.SendMessage(e.functionName);
		}

		void ChangeState(string old)
		{
			foreach (StateMachineBehaviour b in m_Behaviours.ToArray())
			{
				if (b == null) continue;
				if (old != "") b.OnStateExit(this, StateInfo(old, 1f), 0);
				b.OnStateEnter(this, StateInfo(m_State, m_StartTime), 0);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			bool done = speed != 0f && Time.frameCount > m_StartFrame;
			return StateInfo(m_State, done ? Mathf.Max(1f, m_StartTime) : m_StartTime);
		}

		AnimatorStateInfo StateInfo(string state, float normalizedTime)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Name = state;
			info.m_NormalizedTime = normalizedTime;
			AnimationClip clip = ClipOf(state);
			info.m_Length = clip != null ? clip.length : Time.FrameSeconds;
			return info;
		}

		AnimationClip ClipOf(string state)
		{
			foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
				if (clip != null && clip.name == state) return clip;
			return null;
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			AnimationClip clip = ClipOf(m_State);
			if (clip == null) return new AnimatorClipInfo[0];
			AnimatorClipInfo info = new AnimatorClipInfo();
			info.m_Clip = clip;
			return new[] { info };
		}

		// Play takes effect at once here, so there is nothing left to evaluate.
		public void Update(float deltaTime) { }

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return m_Behaviours.OfType<T>().ToArray(); }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		/// <summary>
		/// A parameter never set reads false with no warning; Unity logs one for a parameter the
		/// controller does not define.
		/// </summary>
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetTrigger(string name) { m_Triggers.Add(name); }

		// Back to the start: no state, parameters cleared.
		public void Rebind()
		{
			m_Bools.Clear();
			m_Ints.Clear();
			m_Floats.Clear();
			m_Triggers.Clear();
			m_State = "";
			m_StartFrame = Time.frameCount;
			m_StartTime = 0f;
		}
	}
}
