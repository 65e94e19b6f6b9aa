/*
 * Turns a 2D collision with a Ball into Ball.Bounce, with PhysicsManager's wall elasticity scaled
 * by an InGamePhysicsMeterial on the same object when there is one; Trigger and ActiveCollider
 * switch the collider found in Awake.
 */
using UnityEngine;

// a surface the ball bounces off: the stage walls (StageBgController) and the gimmicks (GimmickController)
public class BumperCollision : MonoBehaviour
{
	private Collider2D _collider;
	private InGamePhysicsMeterial _physicsMeterial;

	public bool Trigger
	{
		get { return _collider != null && _collider.isTrigger; }
		set
		{
			if (_collider != null)
			{
				_collider.isTrigger = value;
			}
		}
	}

	public bool ActiveCollider
	{
		get { return _collider != null && _collider.enabled; }
		set
		{
			if (_collider != null)
			{
				_collider.enabled = value;
			}
		}
	}

	protected virtual void Awake()
	{
		_collider = GetComponent<Collider2D>();
		if (_collider == null)
		{
			// Falls back to a child collider; without any, both properties read false and setting
			// them does nothing.
			_collider = GetComponentInChildren<Collider2D>(true);
		}
		_physicsMeterial = GetComponent<InGamePhysicsMeterial>();
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{
		Ball ball = collision.gameObject.GetComponent<Ball>();
		if (ball == null)
		{
			return;
		}

		// the contact normal points from the ball to this surface
		Vector2 normal = collision.contactCount > 0 ? -collision.GetContact(0).normal : (Vector2)(ball.Position - transform.position).normalized;
		float elastic = PhysicsManager.Instance.DropSpeedForWall;
		if (_physicsMeterial != null)
		{
			// For example, a wall value of 0.8 and a material value of 1.25 give 1.0, keeping the
			// full speed.
			elastic *= _physicsMeterial.GetElastic();
		}
		ball.Bounce(normal, elastic);
	}

	protected virtual void OnTriggerEnter2D(Collider2D aCollider)
	{
	}
}
