/*
 * Shows the user's paid and free golden ball counts, and closes itself by its id on confirm or on
 * the back key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup_PaymentInfo : BaseTextPopUpFrame
{   
    [SerializeField] private Text Current_Goldenball;
    [SerializeField] private Text Current_free_Goldenball;

    public void OnClickConfirmButton()
    {        
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);     
        
        // Each line reads label, colon, count and unit, so a count of 120 shows the buy label,
        // then " : 120", then the amount label directly after the number.
        Current_Goldenball.text = string.Format("{0} : {1}{2}", Util.Dial_Locale(LOCALE_INDEX.buy), UserDataManager.GoldenBall.Value, Util.Dial_Locale(LOCALE_INDEX.amount));
        Current_free_Goldenball.text = string.Format("{0} : {1}{2}", Util.Dial_Locale(LOCALE_INDEX.free_goldenball), UserDataManager.GiftGoldenBall.Value, Util.Dial_Locale(LOCALE_INDEX.amount));

    }
}
