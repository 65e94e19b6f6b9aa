// Stand-in for Unity's Collider2D (UnityEngine.dll): a 2D shape that Physics2D tests for overlap each step.
// World shape: the transform's position and rotation, with its lossy scale applied to the local shape (offset included).
// A circle stays a circle (radius times the larger of |scale.x|, |scale.y|); every other shape is tested by its world axis-aligned bounds.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector2 WorldPoint(Vector2 local)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			return t.position + t.rotation * new Vector3(local.x * s.x, local.y * s.y, 0f);
		}

		internal float WorldScale()
		{
			Vector3 s = transform.lossyScale;
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}

		// A collider without its own shape is a point at its offset.
		internal virtual Shape2D GetShape() { return Shape2D.Box(new[] { WorldPoint(offset) }); }
	}

	internal struct Shape2D
	{
		public bool circle;
		public Vector2 center;
		public float radius;
		public Vector2 min;
		public Vector2 max;

		public static Shape2D Circle(Vector2 center, float radius)
		{
			Shape2D s;
			s.circle = true;
			s.center = center;
			s.radius = radius;
			s.min = center - new Vector2(radius, radius);
			s.max = center + new Vector2(radius, radius);
			return s;
		}

		public static Shape2D Box(Vector2[] worldPoints)
		{
			Shape2D s = new Shape2D();
			s.min = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
			s.max = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
			foreach (Vector2 p in worldPoints)
			{
				s.min = new Vector2(Mathf.Min(s.min.x, p.x), Mathf.Min(s.min.y, p.y));
				s.max = new Vector2(Mathf.Max(s.max.x, p.x), Mathf.Max(s.max.y, p.y));
			}
			if (worldPoints.Length == 0) s.min = s.max = Vector2.zero;
			s.center = (s.min + s.max) / 2f;
			return s;
		}

		public bool Contains(Vector2 p)
		{
			if (circle) return (p - center).sqrMagnitude <= radius * radius;
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}

		public Vector2 ClosestPoint(Vector2 p)
		{
			if (circle)
			{
				Vector2 d = p - center;
				return d.sqrMagnitude <= radius * radius ? p : center + d.normalized * radius;
			}
			return new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
		}

		// Overlap of a and b; the contact point and the normal pointing from b towards a.
		public static bool Overlap(Shape2D a, Shape2D b, out Vector2 point, out Vector2 normal)
		{
			point = Vector2.zero;
			normal = Vector2.zero;
			if (a.circle && b.circle)
			{
				Vector2 d = a.center - b.center;
				float r = a.radius + b.radius;
				if (d.sqrMagnitude >= r * r) return false;
				normal = d.sqrMagnitude > 0f ? d.normalized : Vector2.up;
				point = b.center + normal * b.radius;
				return true;
			}
			if (a.circle || b.circle)
			{
				Shape2D c = a.circle ? a : b;
				Shape2D box = a.circle ? b : a;
				Vector2 q = box.ClosestPoint(c.center);
				Vector2 d = c.center - q;
				if (d.sqrMagnitude >= c.radius * c.radius) return false;
				Vector2 n = d.sqrMagnitude > 0f ? d.normalized : box.PushOut(c.center);
				normal = a.circle ? n : -n;
				point = q;
				return true;
			}
			if (a.min.x >= b.max.x || a.max.x <= b.min.x || a.min.y >= b.max.y || a.max.y <= b.min.y) return false;
			Vector2 lo = new Vector2(Mathf.Max(a.min.x, b.min.x), Mathf.Max(a.min.y, b.min.y));
			Vector2 hi = new Vector2(Mathf.Min(a.max.x, b.max.x), Mathf.Min(a.max.y, b.max.y));
			point = (lo + hi) / 2f;
			Vector2 dc = a.center - b.center;
			if (hi.x - lo.x < hi.y - lo.y) normal = new Vector2(dc.x >= 0f ? 1f : -1f, 0f);
			else normal = new Vector2(0f, dc.y >= 0f ? 1f : -1f);
			return true;
		}

		// For a point inside the box: the way out through the nearest side.
		Vector2 PushOut(Vector2 p)
		{
			float left = p.x - min.x, right = max.x - p.x, down = p.y - min.y, up = max.y - p.y;
			float m = Mathf.Min(Mathf.Min(left, right), Mathf.Min(down, up));
			if (m == up) return Vector2.up;
			if (m == down) return Vector2.down;
			if (m == left) return Vector2.left;
			return Vector2.right;
		}

		// Ray against the shape: distance along the (normalized) direction, hit point and normal; inside counts as a hit at 0.
		public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
		{
			distance = 0f;
			normal = -dir;
			if (Contains(origin)) return true;
			if (dir == Vector2.zero) return false;
			if (circle)
			{
				Vector2 m = origin - center;
				float b = Vector2.Dot(m, dir);
				float c = m.sqrMagnitude - radius * radius;
				float disc = b * b - c;
				if (b > 0f || disc < 0f) return false;
				distance = -b - Mathf.Sqrt(disc);
				if (distance > maxDistance) return false;
				normal = (origin + dir * distance - center).normalized;
				return true;
			}
			float tMin = 0f, tMax = maxDistance;
			Vector2 n = Vector2.zero;
			for (int i = 0; i < 2; i++)
			{
				float o = origin[i], d = dir[i], lo = min[i], hi = max[i];
				if (Mathf.Abs(d) < 1E-12f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float sign = -1f;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
				if (t1 > tMin)
				{
					tMin = t1;
					n = i == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
				}
				tMax = Mathf.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			distance = tMin;
			normal = n;
			return true;
		}
	}
}
