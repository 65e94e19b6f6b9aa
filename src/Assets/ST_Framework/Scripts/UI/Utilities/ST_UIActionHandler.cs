/*
 * Forwards a button press to the OnButtonPressed methods on this GameObject via SendMessage. A
 * flag makes any press that reaches this handler again during that broadcast return false instead
 * of looping.
 */
using UnityEngine;
using ST;

//! ST_UIActionHandler コンポーネントを追加する
[AddComponentMenu("ST Framework/UI/Action Handler")]
public class ST_UIActionHandler : MonoBehaviour, IUIActionHandler {
  //!@brief 伝達ループを防ぐ
  private bool mIsDispatching = false;



  //-----------------------------------------------------------------------------------
  // MonoBehaviour
  //-----------------------------------------------------------------------------------
  bool IUIActionHandler.OnButtonPressed(ST_ButtonAction iButton) {
    if (mIsDispatching == false) {
      mIsDispatching = true;
      // SendMessage with default options logs an error if no component on the object has
      // OnButtonPressed.
      gameObject.SendMessage("OnButtonPressed", iButton);
      mIsDispatching = false;
      return true;
    }
    return false;
  }

  protected void Awake() {
    mIsDispatching = false;
  }

}
