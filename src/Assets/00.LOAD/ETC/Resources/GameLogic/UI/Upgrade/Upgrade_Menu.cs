/*
 * An upgrade hub panel that plays a sound on opening and closing, routes the back button to close
 * while enabled, and sends menu buttons to other UI states.
 */
using UnityEngine;

public class Upgrade_Menu : BaseUIFrame {

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		GameSceneController.Instance.CloseUi (this);
	}
	
	public override void Open (object param)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
		base.Open (param);
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	/// <summary>
	/// Index 0 opens material selection. Any other index is added to prefab_ui_upgrade_material, so
	/// index 1 selects the state one after it in the enum.
	/// </summary>
	public void Btn_Menu(int index)
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		GameSceneController.Instance.SetState (index == 0 ? GAME_UI_STATE.prefab_ui_select_material : (GAME_UI_STATE)(GAME_UI_STATE.prefab_ui_upgrade_material + index));
	}
}
