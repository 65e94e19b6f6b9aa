/*
 * Opens as a plain popup and adds nothing to the base frame.
 */
using UnityEngine;

public class Popup_Network : BasePopUpFrame {

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
    }
}
