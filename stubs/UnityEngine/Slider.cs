// Stand-in for Unity's Slider (UnityEngine.UI.dll): a value between 0 and 1; a change runs onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		float m_Value;

		public SliderEvent onValueChanged = new SliderEvent();

		public float value { get { return m_Value; } set { Set(value, true); } }

		void Set(float input, bool sendCallback)
		{
			// Always clamped to 0..1 here; Unity clamps to the slider's minValue..maxValue, which
			// default to 0 and 1.
			float v = Mathf.Clamp01(input);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}
	}
}
