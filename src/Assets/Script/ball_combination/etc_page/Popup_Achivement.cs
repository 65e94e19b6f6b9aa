/*
 * Popup that shows an achievement text and closes on its confirm button or the back button.
 */
using UnityEngine;
using UnityEngine.UI;
public class Popup_Achivement : BaseTextPopUpFrame
{
    [SerializeField]
    private Text Lb_Achivement = null;

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }
    
    private void OnEnable()
    {
        // While enabled, the back button closes the popup in the same way as confirm.
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, object[] param, System.Action<int,object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);
        // The first parameter is shown as text, so Open needs at least one element in param.
        this.Lb_Achivement.text = param[0].ToString();
    }
}
