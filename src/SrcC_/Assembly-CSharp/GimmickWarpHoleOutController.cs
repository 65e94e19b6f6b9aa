/*
 * Exit side of a warp pair. Its OnWormHoleIn is called by a linked entry to place the ball at this
 * object and turn it to this object's rotation.
 */
using UnityEngine;

public class GimmickWarpHoleOutController : GimmickController
{
	[SerializeField]
	private Animator _animator = null;
	
	public void OnWormHoleIn ( Collider2D col )
	{
		Ball clBall = col.GetComponent <Ball> ();
		if ( clBall == null )
		{
			return;
		}
		
		// ボールを出口へ
		clBall.SetPosition ( this.gameObject.transform.position , false);
		// The exit direction comes from this object's rotation, so turning the exit in the scene
		// changes where balls leave.
		clBall.NormalizeVelocity = ( this.gameObject.transform.rotation * clBall.transform.up );
		
		if ( null != _animator )
		{
			_animator.SetTrigger ( "start" );
		}
	}

	
	protected override void Awake()
	{
		base.Awake ();
		
		Trigger = true;
	}
	

	
	void Start () 
	{
				
	}
	
	void Update () 
	{
	
	}
}
