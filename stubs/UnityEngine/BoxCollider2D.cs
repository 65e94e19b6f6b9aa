// Stand-in for Unity's BoxCollider2D (UnityEngine.dll): a box of size around the offset, tested by its world axis-aligned bounds.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override Shape2D GetShape()
		{
			Vector2 h = size / 2f;
			return Shape2D.Box(new[]
			{
				WorldPoint(offset + new Vector2(-h.x, -h.y)),
				WorldPoint(offset + new Vector2(h.x, -h.y)),
				WorldPoint(offset + new Vector2(h.x, h.y)),
				WorldPoint(offset + new Vector2(-h.x, h.y)),
			});
		}
	}
}
