// Stand-in for Unity's Button (UnityEngine.UI.dll): a click (pointer or the host's click command) runs onClick when active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		internal void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}

		/// <summary>
		/// Any button presses here; Unity presses only for the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
	}
}
