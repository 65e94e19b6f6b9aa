// Stand-in for Unity's Rigidbody2D (UnityEngine.dll): a body that Physics2D moves by its velocity (and gravity) each step; no collision response.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public sealed class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}
		public bool simulated { get; set; } = true;
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;

		internal void Step(float dt)
		{
			if (bodyType == RigidbodyType2D.Static) return;
			if (bodyType == RigidbodyType2D.Dynamic)
				velocity += Physics2D.gravity * gravityScale * dt;
			if (velocity != Vector2.zero)
			{
				Vector3 p = transform.position;
				transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			}
		}
	}
}
