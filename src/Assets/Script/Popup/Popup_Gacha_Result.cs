/*
 * Shows gacha rewards one box at a time. Open with a reward list creates one item per reward slot.
 * Update then opens the current box, and each box's end-effect callback advances the index after a
 * 0.1 second pause. The OK button appears once every box is open, or at once through Btn_AllOpen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Popup_Gacha_Result : BasePopUpFrame
{
	[SerializeField]
	private List<Transform> 					reward_position;

	[SerializeField]
	private GameObject							obj_button_ok;

	public GameObject							TitleGetMonster;

	public GameObject							TitleGetEquip;

	private bool								Effect_state = false;
	private bool								StartAnimation = false;
	private float								RemainTime = 0.0f;
	private int									CurrentBoxIndex = 0;

	private List<Item_Stage_Clear>				regist_reward = new List<Item_Stage_Clear>();

	private void OnClickConfirmButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_touch );
		UIManager.Instance.ClosePopUp(PopupId);
	}
	
	private void OnClickBackButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_cancel );
		UIManager.Instance.ClosePopUp(PopupId);
	}
	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	
	public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
	{
		base.Open(popupId, param, onselectEvent);

		List<RReward> tRewardList = param[0] as List<RReward>;

		// The title is chosen from the first reward only: base type 8 shows the monster title and
		// 9 the equipment title; any other type hides both.
		bool IsMontster = (tRewardList[0].base_type == 8 );
		bool IsEquip = (tRewardList[0].base_type == 9 );

		TitleGetMonster.SetActive( IsMontster );
		TitleGetEquip.SetActive( IsEquip );

		for( int i = 0 ; i < tRewardList.Count ; i++ )
		{
			// reward_position needs at least as many entries as there are rewards, because reward
			// i is placed at position i.
			Item_Stage_Clear tRewardItem = Item_Stage_Clear.Create_Item(  Ingame_Reward_Type.GACHA , tRewardList[i] , reward_position[i] , Vector3.zero ,Vector3.one );
			
			tRewardItem.EndEffect_CallBack = Effect_Finish;
			
			regist_reward.Add( tRewardItem );
		}

		
		// Resetting these lets Update open box 0 on the next frame.
		StartAnimation = true;
		RemainTime = 0.0f;
		CurrentBoxIndex = 0;
	}

	/// <summary>
	/// Called by a reward item when its effect ends; with 3 rewards, box 0 finishing sets the index
	/// to 1, and after box 2 finishes the index reaches 3 and Update shows OK.
	/// </summary>
	void Effect_Finish()
	{
		CurrentBoxIndex++;

		RemainTime = 0.1f;
		Effect_state = false;
	}

	/// <summary>
	/// This overload, which takes no reward list, hides OK and plays the popup creation sound.
	/// </summary>
	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open(popupId, onselectEvent);
		obj_button_ok.SetActive(false);

		SoundManager.Instance.PlaySound( SOUND_INDEX.se_popup_creation );

	}


	public void Btn_Ok()
	{
		for( int i = 0 ; i < reward_position.Count ; i++ )
		{
			// Destroys the spawned reward objects and clears the list, so a later Open starts with
			// empty slots.
			Util.RemoveChildren( reward_position[i] );
		}
		regist_reward.Clear();
		OnClickConfirmButton();
	}

	void Update()
	{
		// RemainTime keeps dropping below zero while idle, so the 0.1 second delay set by
		// Effect_Finish is the only wait between boxes.
		RemainTime -= Time.deltaTime;

		if( RemainTime > 0 )
			return;

		if( false == StartAnimation )
			return;

		if( Effect_state )
			return;

		if( CurrentBoxIndex >= regist_reward.Count )
		{
			StartAnimation = false;
			obj_button_ok.SetActive(true);
			return;
		}

		regist_reward[CurrentBoxIndex].Open_Reward();
	}

	public void Btn_AllOpen()
	{
		// A visible OK button means every box is already open, so the call does nothing.
		if( true == obj_button_ok.active )
		{
			return;
		}

		StopCoroutine("StageReward_Effect");

		for( int i = 0 ; i < regist_reward.Count; i++ )
		{
			regist_reward[i].Open_Reward();
		}
		
		obj_button_ok.SetActive(true);
	}
	
}
