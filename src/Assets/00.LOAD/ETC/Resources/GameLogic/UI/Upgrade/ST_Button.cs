/*
 * A Button whose click goes to an ST_ButtonAction on the same GameObject. That action passes the
 * click, with the value stored by SetParameter, up to the nearest IUIActionHandler. The action
 * component is found or added lazily, so SetParameter works whether or not the prefab already has
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

//! 押されると ST_ButtonAction で IUIActionHandler に伝えるボタン (Upgrade_Material の V-Booster 選択)
public class ST_Button : Button {
  private ST_ButtonAction mAction = null;


  //-----------------------------------------------------------------------------------
  //! @brief ハンドラが受け取る値を設定する
  //===================================================================================
  public void SetParameter<T_TYPE>(T_TYPE iParameter) {
    GetAction().SetParameter<T_TYPE>(iParameter);
  }

  /// <summary>
  /// Finds the action once and caches it, adding one if the object has none, so callers need no
  /// setup.
  /// </summary>
  private ST_ButtonAction GetAction() {
    if (mAction == null) {
      mAction = GetComponent<ST_ButtonAction>();
      if (mAction == null) {
        mAction = gameObject.AddComponent<ST_ButtonAction>();
      }
    }
    return mAction;
  }

  private void OnClick() {
    GetAction().Dispatch();
  }

  /// <summary>
  /// base.Awake runs first; the listener is registered once per instance, and OnClick ignores
  /// Dispatch's result.
  /// </summary>
  protected override void Awake() {
    base.Awake();
    onClick.AddListener(OnClick);
  }
}
