// Stand-in for Unity's EdgeCollider2D (UnityEngine.dll): a line strip, tested by its world axis-aligned bounds.
namespace UnityEngine
{
	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		public int pointCount { get { return points.Length; } }
		public int edgeCount { get { return points.Length - 1; } }
		public float edgeRadius { get; set; }

		internal override Shape2D GetShape()
		{
			Vector2[] world = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++) world[i] = WorldPoint(offset + points[i]);
			Shape2D s = Shape2D.Box(world);
			s.min -= new Vector2(edgeRadius, edgeRadius);
			s.max += new Vector2(edgeRadius, edgeRadius);
			return s;
		}
	}
}
