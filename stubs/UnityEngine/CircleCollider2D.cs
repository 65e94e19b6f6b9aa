// Stand-in for Unity's CircleCollider2D (UnityEngine.dll): a circle of radius around the offset.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override Shape2D GetShape() { return Shape2D.Circle(WorldPoint(offset), radius * WorldScale()); }
	}
}
