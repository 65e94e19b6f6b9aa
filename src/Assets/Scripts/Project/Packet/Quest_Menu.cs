/*
 * Quest menu that closes on the close or back button and opens a UI state chosen by button index.
 */
using UnityEngine;

public class Quest_Menu : BaseUIFrame
{
    public void OnClickCloseButton()
    {
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
       
		GameSceneController.Instance.CloseUi(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }
	public void Btn_Menu(int index)
	{
		SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

		// Button index maps to GAME_UI_STATE with an offset of 2, so index 0 gives state value 2
		// and index 1 gives 3.
		GameSceneController.Instance.SetState((GAME_UI_STATE)(2+index));
	}
}
