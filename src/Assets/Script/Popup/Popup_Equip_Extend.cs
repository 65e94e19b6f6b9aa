/*
 * Offers inventory options: expand the equipment inventory after a yes/no confirmation, or switch
 * to the sell or upgrade screens. Every button press also closes this popup through the back
 * handler.
 */
using UnityEngine;
using System;

public class Popup_Equip_Extend : BasePopUpFrame
{
	private void OnClickBackButton()
	{
		SoundManager.Instance.PlaySound( SOUND_INDEX.se_icon_common_cancel );
		UIManager.Instance.ClosePopUp( PopupId );
	}

	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	public override void Open(int popupId, Action<int, object> onselectEvent)
	{
		base.Open(popupId, onselectEvent);
		
	}

	public void OnClick_Button( int index )
	{
		// Indexes 1 to 3 come from the button bindings; any other index does nothing except close
		// the popup below.
		switch( index )
		{
		case 1:
			// Both config values are parsed with int.Parse, which throws if the stored strings are
			// not integers.
			int extend_count = int.Parse( (string)DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_golden_ball"]);
			int open_count = int.Parse( (string)DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_open_count"]);
			UIManager.Instance.OpenYesNoPopUp("" , string.Format( Util.Dial_Locale( LOCALE_INDEX.extend_inven ) , extend_count
			                                                     , open_count ) , Extend_Inven_CallBack );
			break;
		case 2:
			GameSceneController.Instance.SetState( GAME_UI_STATE.prefab_ui_sell_equip );
			break;
		case 3:
			GameSceneController.Instance.SetState( GAME_UI_STATE.prefab_ui_equip_upgrade );
			break;
		}

		// Runs for every index, so this popup is closed even while the yes/no popup from case 1 is
		// still open.
		OnClickBackButton();
	}

	private void Extend_Inven_CallBack(int popupid, object obj )
	{
		// popupid is the yes/no popup's id, so that popup is closed whatever the answer; obj holds
		// the bool answer.
		UIManager.Instance.ClosePopUp(popupid);

		if( (bool)obj )
		{
			Util.Extend_Inven(Excend_Inven_CallBack);
		}
	}

	private void Excend_Inven_CallBack(object[] obj)
	{
		UIManager.Instance.ClosePopUp( PopupId );
	}
}
