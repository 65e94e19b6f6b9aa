/*
 * Holds a button's kind and an arbitrary value. On Dispatch it hands itself to the first
 * IUIActionHandler found on its own GameObject or an ancestor, and returns that handler's answer.
 */
using UnityEngine;
using ST;

//! ボタンの押下: 自分から親へ辿って最初に見つかった IUIActionHandler に伝える
public class ST_ButtonAction : MonoBehaviour {
  //! ボタンの種類
  public enum Type {
    NORMAL,
    ESCAPE,
  }

  //! 種類
  public Type ButtonType = Type.NORMAL;

  //! ハンドラが受け取る値
  private object mParameter = null;


  public void SetParameter<T_TYPE>(T_TYPE iParameter) {
    mParameter = iParameter;
  }

  public T_TYPE GetParameter<T_TYPE>() {
    // The stored value must be of T_TYPE; a mismatched type throws when cast.
    return (T_TYPE)mParameter;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 最も近いハンドラに押下を伝え、その結果を返す
  //===================================================================================
  public bool Dispatch() {
    for (Transform lTrans = transform; lTrans != null; lTrans = lTrans.parent) {
      foreach (Component lComponent in lTrans.GetComponents<Component>()) {
        IUIActionHandler lHandler = lComponent as IUIActionHandler;
        if (lHandler != null) {
          // The search ends at the first handler even when it returns false, so outer handlers are
          // not asked; ST_Menu answers false while disabled.
          return lHandler.OnButtonPressed(this);
        }
      }
    }
    return false;
  }
}
