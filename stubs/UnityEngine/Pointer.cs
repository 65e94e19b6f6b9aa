// Stand-in for Unity's UI event raycast (UnityEngine.UI.dll): finds the top-most UI object under a point and sends it pointer events, bubbling up to the first handler like ExecuteEvents.ExecuteHierarchy.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
	internal static class Pointer
	{
		// The point is compared with the world corners of each RectTransform (screen point = world point); the canvas of the
		// higher sorting order wins, then the later object in hierarchy order.
		internal static GameObject Hit(Vector2 point)
		{
			LayoutGroup.Pass();
			GameObject hit = null;
			int order = int.MinValue;
			Vector3[] corners = new Vector3[4];
			foreach (GameObject go in World.HierarchyOrder())
			{
				if (!go.activeInHierarchy || !(go.transform is RectTransform rt)) continue;
				Graphic g = go.GetComponent<Graphic>();
				if (g == null || !g.enabled || !g.raycastTarget) continue;
				rt.GetWorldCorners(corners);
				if (point.x < corners[0].x || point.x > corners[2].x || point.y < corners[0].y || point.y > corners[2].y) continue;
				Canvas canvas = go.GetComponentInParent<Canvas>(false);
				int sorting = canvas != null ? canvas.sortingOrder : 0;
				if (sorting >= order) { hit = go; order = sorting; }
			}
			return hit;
		}

		// the object that gets the events of that kind for a press on target (ExecuteEvents.GetEventHandler), or null
		internal static GameObject Handler<T>(GameObject target) where T : class
		{
			for (Transform t = target != null ? target.transform : null; (object)t != null; t = t._parent)
				foreach (Component c in t._gameObject._components)
					if (c is T && !(c is Behaviour b && !b.isActiveAndEnabled)) return t._gameObject;
			return null;
		}

		internal static void Send<T>(GameObject target, Action<T> call) where T : class
		{
			for (Transform t = target != null ? target.transform : null; (object)t != null; t = t._parent)
			{
				bool any = false;
				foreach (Component c in t._gameObject._components.ToArray())
				{
					if (!(c is T h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
					any = true;
					try { call(h); }
					catch (Exception ex) { Debug.LogException(ex); }
				}
				if (any) return;
			}
		}
	}
}
