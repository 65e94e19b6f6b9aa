// Stand-in for Unity's Collider (UnityEngine.dll): a 3D collider that Physics ray casts test by its world bounds.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// The game has no 3D shapes: a collider is the box of its transform's lossy scale around its position.
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
}
