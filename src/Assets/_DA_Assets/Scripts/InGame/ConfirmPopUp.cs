/// <summary>
/// The confirm button and the device back button both play the touch sound and raise the select
/// event with this popup's id and a null value.
/// </summary>
public class ConfirmPopUp : BaseTextPopUpFrame {
    public void OnClickConfirmButton() {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        Util.Invoke(_onSelectEvent, PopupId, (object)null);
    }

    private void OnEnable() {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }
    private void OnDisable() {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

}
