/*
 * Entry side of a warp pair. LinkGimmick stores its exit, and a ball entering the trigger is
 * handed to that exit to be moved. The entry's own animation, score and message run for any
 * collider, even when no exit is linked.
 */
using UnityEngine;

public class GimmickWarpHoleInController : GimmickController
{
	private GimmickWarpHoleOutController _outController = null;
	
	[SerializeField]
	private Animator _animator = null;
	
	public void LinkGimmick ( GimmickWarpHoleOutController gimmickController )
	{
		// Until this is called, or after Delink, balls entering are not warped.
		_outController = gimmickController;
	}
	
	public void Delink ()
	{
		_outController = null;
	}
	
	protected override void OnTriggerEnter2D ( Collider2D col )
	{
		JJDebug.Log ( "GimmickWarpHoleInController : OnTriggerEnter2D" );
		
		base.OnTriggerEnter2D ( col );
		
		// IN側はボールを捉える
		Ball clBall = col.GetComponent <Ball> ();
		// Both a ball and a linked exit are needed. Otherwise the warp is skipped, but the code
		// below still runs.
		if ( clBall != null && _outController != null )
		{
			// とりあえず、入り口に戻ってから出口へワープさせる
			// Inだけが反応した場合も考慮したリファクタリング
			// にしたほうがいいけどめんどくさいので見送り
			_outController.OnWormHoleIn ( col );
		}
		
		if ( null != _animator )
		{
			_animator.SetTrigger ( "start" );
		}
		
		// ギミック獲得スコア
		InGameManager.Instance.AddGimmickScore ( this.mCreateIndex , this.mHitScorePoint, transform );
		
		InGameScene.Instance.InGameUi.AddStateMessage(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, (int)LOCALE_DATA.DIAL_ID_MSG_172));	//ワープホール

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
