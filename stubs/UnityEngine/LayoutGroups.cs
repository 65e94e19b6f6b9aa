// Stand-in for Unity's RectOffset, LayoutGroup, HorizontalOrVerticalLayoutGroup, HorizontalLayoutGroup, VerticalLayoutGroup and
// GridLayoutGroup (UnityEngine.UI.dll). The layout pass (Pass, run by the host at the end of each frame and before a touch finds
// its target, so children added, removed, shown or hidden are placed) sets the localPosition of each active child of an active
// group, in sibling order, from the group's upper-left corner inside its padding: a vertical group stacks them downwards with
// spacing, a horizontal one rightwards, both keeping each child's own size; a grid puts them in cells of cellSize, left to right
// in as many columns as fit the group's width, then downwards, each child sized to its cell.
using System;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
	}
}

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();

		internal static void Pass()
		{
			foreach (LayoutGroup g in World.FindObjects(typeof(LayoutGroup), false).Cast<LayoutGroup>().ToArray())
			{
				if (!g.enabled || !(g.transform is RectTransform area)) continue;
				RectTransform[] children = area._children.Where(c => c._gameObject.activeInHierarchy && !c._gameObject._destroyed).OfType<RectTransform>().ToArray();
				Rect r = area.rect;
				for (int i = 0; i < children.Length; i++)
				{
					Vector2 corner = g.Place(i, children, new Vector2(r.xMin + g.padding.left, r.yMax - g.padding.top), r.width - g.padding.left - g.padding.right);
					Vector2 size = children[i].sizeDelta;
					Vector2 pivot = children[i].pivot;
					children[i]._localPosition = new Vector3(corner.x + size.x * pivot.x, corner.y - size.y * (1f - pivot.y), children[i]._localPosition.z);
				}
			}
		}

		// the upper-left corner of the i-th child
		internal abstract Vector2 Place(int i, RectTransform[] children, Vector2 start, float width);
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		internal override Vector2 Place(int i, RectTransform[] children, Vector2 start, float width)
		{
			for (int k = 0; k < i; k++) start.x += children[k].sizeDelta.x + spacing;
			return start;
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		internal override Vector2 Place(int i, RectTransform[] children, Vector2 start, float width)
		{
			for (int k = 0; k < i; k++) start.y -= children[k].sizeDelta.y + spacing;
			return start;
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }

		internal override Vector2 Place(int i, RectTransform[] children, Vector2 start, float width)
		{
			int columns = Math.Max(1, (int)Math.Floor((width + spacing.x) / (cellSize.x + spacing.x)));
			children[i].sizeDelta = cellSize;
			return new Vector2(start.x + (i % columns) * (cellSize.x + spacing.x), start.y - (i / columns) * (cellSize.y + spacing.y));
		}
	}
}
