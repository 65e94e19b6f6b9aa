// Stand-in for Unity's RectTransform (UnityEngine.dll): a Transform with a size; anchoredPosition is localPosition.xy, rect is sizeDelta around the pivot (anchors are stored, not solved).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 _sizeDelta = new Vector2(100f, 100f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; hasChanged = true; } }

		public Vector2 anchoredPosition
		{
			get { return new Vector2(_localPosition.x, _localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, _localPosition.z); }
		}

		/// <summary>
		/// The size comes from sizeDelta alone, unlike Unity, where the size equals sizeDelta only
		/// when the anchors meet and otherwise also includes the parent's size times the anchor
		/// span.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * _sizeDelta.x, -pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(_sizeDelta, pivot); }
			set
			{
				Vector2 max = offsetMax;
				sizeDelta = max - value;
				anchoredPosition = value + Vector2.Scale(_sizeDelta, pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 min = offsetMin;
				sizeDelta = value - min;
				anchoredPosition = min + Vector2.Scale(_sizeDelta, pivot);
			}
		}

		// bottom-left, top-left, top-right, bottom-right in world space
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}
	}
}
