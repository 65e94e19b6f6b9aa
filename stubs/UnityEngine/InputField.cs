// Stand-in for Unity's InputField (UnityEngine.UI.dll): holds its text; the host's type command sets it and runs onValueChanged and onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected string m_Text = "";
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (v == m_Text) return;
				m_Text = v;
				if (m_TextComponent != null) m_TextComponent.text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

		public void ActivateInputField() { }
		public void DeactivateInputField() { }

		// what a player typing and leaving the field does
		internal void Type(string value)
		{
			text = value;
			m_OnEndEdit.Invoke(m_Text);
		}
	}
}
