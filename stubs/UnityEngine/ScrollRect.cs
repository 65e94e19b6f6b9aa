// Stand-in for Unity's ScrollRect (UnityEngine.UI.dll): moves its content by drags; the normalized position maps to the content's
// anchoredPosition over the part of the content that does not fit the viewport (content anchored at the top left, as Unity's scroll views are).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		bool m_Dragging;

		RectTransform viewRect { get { return viewport != null ? viewport : transform as RectTransform; } }

		// Size of the content beyond the viewport on each axis (0 when it fits).
		Vector2 Hidden()
		{
			if (content == null || viewRect == null) return Vector2.zero;
			Vector2 c = content.rect.size, v = viewRect.rect.size;
			return new Vector2(Mathf.Max(0f, c.x - v.x), Mathf.Max(0f, c.y - v.y));
		}

		public float horizontalNormalizedPosition
		{
			get
			{
				Vector2 hidden = Hidden();
				return hidden.x > 0f ? Mathf.Clamp01(-content.anchoredPosition.x / hidden.x) : 0f;
			}
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get
			{
				Vector2 hidden = Hidden();
				return hidden.y > 0f ? Mathf.Clamp01(1f - content.anchoredPosition.y / hidden.y) : 1f;
			}
			set { SetNormalizedPosition(value, 1); }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalizedPosition(value.x, 0);
				SetNormalizedPosition(value.y, 1);
			}
		}

		void SetNormalizedPosition(float value, int axis)
		{
			if (content == null) return;
			Vector2 hidden = Hidden();
			Vector2 pos = content.anchoredPosition;
			if (axis == 0) pos.x = -Mathf.Clamp01(value) * hidden.x;
			else pos.y = (1f - Mathf.Clamp01(value)) * hidden.y;
			if (pos == content.anchoredPosition) return;
			content.anchoredPosition = pos;
			onValueChanged.Invoke(normalizedPosition);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (!IsActive()) return;
			m_Dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || !IsActive()) return;
			MoveBy(eventData.delta);
		}

		public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

		public virtual void OnScroll(PointerEventData eventData)
		{
			if (!IsActive()) return;
			Vector2 delta = eventData.scrollDelta;
			delta.y *= -1f;
			MoveBy(delta);
		}

		// Moves the content, kept within the part that does not fit.
		void MoveBy(Vector2 delta)
		{
			if (content == null) return;
			Vector2 hidden = Hidden();
			Vector2 pos = content.anchoredPosition;
			if (horizontal) pos.x = Mathf.Clamp(pos.x + delta.x, -hidden.x, 0f);
			if (vertical) pos.y = Mathf.Clamp(pos.y + delta.y, 0f, hidden.y);
			if (pos == content.anchoredPosition) return;
			content.anchoredPosition = pos;
			onValueChanged.Invoke(normalizedPosition);
		}
	}
}
