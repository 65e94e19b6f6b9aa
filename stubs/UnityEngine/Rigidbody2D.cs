// Stand-in for Unity's Rigidbody2D (UnityEngine.dll): a body that Physics2D moves by its velocity (and gravity) each step; no collision response.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public sealed class Rigidbody2D : Component
	{
		internal Vector2 _force;
		internal bool _hasMoveTarget;
		internal Vector2 _moveTarget;
		bool _sleeping;

		public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
		public bool isKinematic
		{
			get { return bodyType == RigidbodyType2D.Kinematic; }
			set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}
		public bool simulated { get; set; } = true;
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) velocity += force / mass;
			else _force += force;
			_sleeping = false;
		}

		// Reaches the position at the next physics step.
		public void MovePosition(Vector2 position)
		{
			_hasMoveTarget = true;
			_moveTarget = position;
		}

		public void Sleep() { _sleeping = true; velocity = Vector2.zero; angularVelocity = 0f; }
		public void WakeUp() { _sleeping = false; }

		internal void Step(float dt)
		{
			if (_hasMoveTarget)
			{
				_hasMoveTarget = false;
				position = _moveTarget;
				return;
			}
			if (bodyType == RigidbodyType2D.Static || _sleeping) return;
			if (bodyType == RigidbodyType2D.Dynamic)
			{
				Vector2 v = velocity + (Physics2D.gravity * gravityScale + _force / mass) * dt;
				_force = Vector2.zero;
				velocity = v;
			}
			if (velocity != Vector2.zero)
			{
				Vector3 p = transform.position;
				transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			}
			if (angularVelocity != 0f)
				transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * transform.rotation;
		}
	}
}
