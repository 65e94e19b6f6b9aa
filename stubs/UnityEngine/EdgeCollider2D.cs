// Stand-in for Unity's EdgeCollider2D (UnityEngine.dll): a line strip, tested by its world axis-aligned bounds.
namespace UnityEngine
{
	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override Shape2D GetShape()
		{
			Vector2[] world = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++) world[i] = WorldPoint(offset + points[i]);
			return Shape2D.Box(world);
		}
	}
}
