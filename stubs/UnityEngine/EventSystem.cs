// Stand-in for Unity's EventSystem (UnityEngine.UI.dll): the current event system and the UI ray cast:
// screen = world for UI (an overlay canvas), so a Graphic is under a point when its RectTransform's world rectangle holds it.
using System.Collections.Generic;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		public static EventSystem current
		{
			get
			{
				s_EventSystems.RemoveAll(e => e == null);
				return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
			}
			set
			{
				int index = s_EventSystems.IndexOf(value);
				if (index < 0) return;
				s_EventSystems.RemoveAt(index);
				s_EventSystems.Insert(0, value);
			}
		}

		// Topmost (last drawn in the hierarchy) first; Graphics with raycastTarget off, or under a CanvasGroup that does not block raycasts, are skipped.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<GameObject> hits = new List<GameObject>();
			Vector3[] corners = new Vector3[4];
			Vector2 p = eventData.position;
			foreach (GameObject go in World.HierarchyOrder())
			{
				if (!go.activeInHierarchy || !(go.transform is RectTransform rt)) continue;
				Graphic g = go.GetComponent<Graphic>();
				if (g == null || !g.enabled || !g.raycastTarget || !BlocksRaycasts(go.transform)) continue;
				rt.GetWorldCorners(corners);
				float xMin = Mathf.Min(corners[0].x, corners[2].x), xMax = Mathf.Max(corners[0].x, corners[2].x);
				float yMin = Mathf.Min(corners[0].y, corners[2].y), yMax = Mathf.Max(corners[0].y, corners[2].y);
				if (p.x >= xMin && p.x <= xMax && p.y >= yMin && p.y <= yMax) hits.Add(go);
			}
			hits.Reverse();
			for (int i = 0; i < hits.Count; i++)
			{
				RaycastResult r = new RaycastResult();
				r.gameObject = hits[i];
				raycastResults.Add(r);
			}
		}

		static bool BlocksRaycasts(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (!group.enabled) continue;
					if (!group.blocksRaycasts) return false;
					if (group.ignoreParentGroups) return true;
				}
			}
			return true;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			s_EventSystems.Remove(this);
			base.OnDisable();
		}
	}
}
