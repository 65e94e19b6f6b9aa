/*
 * Plays a reveal for a newly obtained ball. Open reads the ball's name, portrait and rarity from
 * the tables and starts a normal or high-grade animation. The OK button stays hidden until the
 * animation calls OnFinishAnimation, and disabling the popup tells the caller with a null result.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Popup_First_Get_Ball : BasePopUpFrame
{
	/// <summary>
	/// Open expects exactly PARAM_COUNT parameters, with the ball index at PARAM_MONSTERINDEX.
	/// </summary>
	public		const		int			PARAM_COUNT				= 1;

	public		const		int			PARAM_MONSTERINDEX		= 0;
	
	[SerializeField]
	private		GameObject	mObject_Btn		= null;
	[SerializeField]
	private		Animator	mAnimator		= null;
	[SerializeField]
	private		Text		mName			= null;
	[SerializeField]
	private		Image		mGrade			= null;
	[SerializeField]
	private		Image		mPortrait		= null;

	private static_ball_item Element = null;

	protected override void Awake()
	{
		base.Awake();
		mObject_Btn.SetActive( false );
	}
	
	
	/// <summary>
	/// Write-only trigger setter; it ignores the value when no Animator is assigned.
	/// </summary>
	private string Triger
	{
		set
		{
			if( null != mAnimator )
			{
				mAnimator.SetTrigger(value);
			}
		}
	}

	#region Event
	
	private void OnClickConfirmButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );

		UIManager.Instance.ClosePopUp( PopupId );
	}
	
	private void OnClickBackButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_cancel );
		UIManager.Instance.ClosePopUp( PopupId );
	}
	
	protected override void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
		Triger = "ready";
	}
	
	protected override void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
		
		if( null != _onSelectEvent )
		{
			// This runs on any disable, including confirm and back, so the caller is always told
			// the popup ended, with null as the result.
			_onSelectEvent( PopupId , null );
		}


		Triger = "none";
	}
	
	#endregion

	public override void Open( int popupId , object[] param, Action<int, object> onselectEvent)
	{
		// On a wrong parameter count or a missing widget, base.Open is skipped and the popup is
		// not set up.
		if( param.Length != PARAM_COUNT  || null == mPortrait || null == mName || null == mAnimator )
		{
			return;
		}

		int Monster_Index = (int)param[PARAM_MONSTERINDEX];

		

		string	BallName	= LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, Monster_Index );
		
		Element				= DataTableManager.Instance.ball_master_DataTable.GetData( Monster_Index );

		mPortrait.sprite	= Util.LoadTextureToSprite( Util.Get_ImgPath( IMG_PATH_TYPE.MONSTER , Element.resource_name ) );

		mName.text			= BallName;

		mGrade.sprite		= Util.LoadTextureToSprite( Util.GetRarityImg_Path( Element.rarity_id , 1 ) );


		

		// Rarity ids of 4 and above play the high-grade reveal.
		Triger				= ( 4 <= Element.rarity_id ) ? "high_grade_start" : "start";

		base.Open(popupId, param, onselectEvent);
		// The button is hidden again after base.Open so it cannot appear before the animation
		// finishes.
		mObject_Btn.SetActive( false );
		
		// Moving to the last sibling draws this popup above other UI under the same parent.
		base.transform.SetAsLastSibling();
	}

	public void Btn_Ok()
	{
		OnClickConfirmButton();
	}
	
	// Animation 함수
	public void OnFinishAnimation()
	{
		mObject_Btn.SetActive( true );
	}
}
