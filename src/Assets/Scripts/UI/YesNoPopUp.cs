/*
 * Two-button popup that reports the choice to its callback as a boxed bool, together with the
 * popup id; closing the popup is left to that callback. While the popup is enabled, the device
 * back button counts as No.
 */
using UnityEngine;

public class YesNoPopUp : BaseTextPopUpFrame {
    public virtual void OnClickYesButton() {
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        OnClickButton(true);
    }

    public virtual void OnClickNoButton() {
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        OnClickButton(false);
    }

    void OnClickButton(bool isTrue) {
        Util.Invoke(_onSelectEvent, PopupId, isTrue);
    }
    
    //맥이벤트가 뒤늦게 나옴....
    void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickNoButton;
    }

    void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickNoButton;
    }

    //unity method
    void Start () {
	}
	
	void Update () {
	}
}
