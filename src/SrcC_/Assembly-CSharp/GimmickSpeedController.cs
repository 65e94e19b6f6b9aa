/*
 * A speed gimmick: a ball touching its trigger is turned to face the arrow child's rotation and
 * has its velocity scaled by the table's type_value. Initialize aims the arrow from Direction, so
 * it must run before hits.
 */
using UnityEngine;

public class GimmickSpeedController : GimmickController
{
	[SerializeField]
	private Animator _animator = null;
	
	[SerializeField]
	private GameObject _Arrow = null;
	
	protected override void OnTriggerEnter2D ( Collider2D col )
	{
		JJDebug.Log ( "GimmickWarpHoleInController : OnTriggerEnter2D" );
		
		base.OnTriggerEnter2D ( col );
		
		// まずはボールをキャッチ
		Ball clBall = col.GetComponent <Ball> ();
		if ( clBall == null )
		{
			return;
		}
		
		if ( null != _animator )
		{
			_animator.SetTrigger ( "Hit" );
		}
		
		
		// _Arrow must be assigned, because both this line and Initialize read it without a null
		// check.
		clBall.NormalizeVelocity = ( _Arrow.gameObject.transform.rotation * clBall.transform.up );
		// A type_value of 1.5 makes the ball 1.5 times as fast. Without gimmick data, the factor
		// is 1 and the speed is kept.
		clBall.Velocity = clBall.Velocity * ( _gimmickData != null ? _gimmickData.type_value : 1f );
	}
	
	protected override void Awake()
	{
		base.Awake ();
		
		// The gimmick is set as a trigger so the ball passes into it instead of bouncing off.
		Trigger = true;
	}
	
	public override void Initialize ( GameObject gimmickObj , static_gimmick_item tableItem )
	{
		base.Initialize ( gimmickObj , tableItem );
		
		_Arrow.transform.localEulerAngles = Direction;
	}
}
