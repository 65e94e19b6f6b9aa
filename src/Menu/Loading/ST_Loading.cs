/*
 * Tracks two flags for a loading menu: whether loading has finished, set by SetFinish, and whether
 * the finish animation may run. Boot sets the animation flag from FinishAutomatically; otherwise a
 * button press after finishing sets it.
 */
#region Using Statements
using System;
using UnityEngine;
#endregion



[AddComponentMenu( "ST Framework/Menu/Loading" )]
public class ST_Loading : ST_Menu
{
	public Boolean FinishAutomatically = false;
	
	private Boolean   mIsFinish;
	private Boolean   mIsFinishAnimation;
	
	
	public void SetFinish()
	{
		mIsFinish = true;
		UpdateStatus();
	}
	
	public void SetFinishAnimation( Boolean iIs )
	{
		mIsFinishAnimation = iIs;
	}
	
	public Boolean IsFinishAnimation()
	{
		return mIsFinishAnimation;
	}
	
	
	public override Boolean Boot( GameObject iResumeObject )
	{
		if( !base.Boot( iResumeObject ) ) return false;
		
		mIsFinish            = false;
		mIsFinishAnimation   = FinishAutomatically;
		UpdateStatus();
		
		return true;
	}
	
	protected override Boolean OnButtonPressed( ST_ButtonAction iButton )
	{
		// Presses before SetFinish are swallowed by returning false, so the base menu never sees
		// them.
		if( !mIsFinish ) return false;
		
		mIsFinishAnimation = true;
		
		return base.OnButtonPressed( iButton );
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		mIsFinish            = false;
		mIsFinishAnimation   = false;
	}
}
