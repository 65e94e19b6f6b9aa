/*
 * Base class for UI components that find their nearest ancestor implementing ST.ICanvas and use it
 * for the scale factor and for screen/canvas position conversion. SetUp does the search and then
 * calls SetUp on each SetUpTargets entry, so one root can set up a tree of UI. Awake clears the
 * canvas and calls SetUp only when SetUpOnAwake is set. Until a canvas is found, the converters
 * return their input unchanged and the scale factor is 1.
 */
using UnityEngine;

/*************************************************************************************
  <<< ST_UIBase >>>
 *************************************************************************************/
//! UI
public abstract class ST_UIBase : MonoBehaviour {
  //===================================================================================
  // メンバ変数
  //===================================================================================
  //! @brief Awake時に SetUpOnAwake() するかどうか
  public bool SetUpOnAwake;
  //! @brief SetUp対象
  public ST_UIBase[] SetUpTargets;
  //! @brief 親のキャンバス
  private ST.ICanvas mCanvas = null;


  //===================================================================================
  // 関数
  //===================================================================================
  //-----------------------------------------------------------------------------------
  //! @brief スケールファクタを取得する
  //===================================================================================
  public float GetScaleFactor() {
    // Without a canvas the factor is 1.0, so callers that multiply by it leave sizes unchanged.
    return mCanvas != null ? mCanvas.GetScaleFactor() : 1.0f;
  }

  //-----------------------------------------------------------------------------------
  //! @brief Canvas位置に変換する
  //===================================================================================
  public Vector3 ScreenToCanvas(Vector3 iScreen) {
    return mCanvas != null ? mCanvas.ScreenToCanvasPosition(iScreen) : iScreen;
  }

  //-----------------------------------------------------------------------------------
  //! @brief スクリーン位置に変換する
  //===================================================================================
  public Vector3 CanvasToScreen(Vector3 iCanvas) {
    return mCanvas != null ? mCanvas.CanvasToScreenPosition(iCanvas) : iCanvas;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 初期化
  //===================================================================================
  public virtual void SetUp() {
    // The search starts at the parent, so an ICanvas on this same GameObject is never found.
    mCanvas = this.SearchUpwards<ST.ICanvas>();
    if (mCanvas == null) {
      ST.DebugLog.Warning(this, "{0} : \"ICanvas\" was not found.", name);
    }

    // A null SetUpTargets array or a null entry throws NullReferenceException. A target that lists
    // an object back up this chain recurses without end.
    foreach (ST_UIBase lTarget in SetUpTargets) {
      lTarget.SetUp();
    }
  }
  
  //-----------------------------------------------------------------------------------
  //! @brief 解像度変更通知
  //===================================================================================
  public virtual void OnResolutionChanged() {
    //do nothing
  }

  
  
  //===================================================================================
  // ST_UIBase (Sub)
  //===================================================================================
  //-----------------------------------------------------------------------------------
  //! @brief 上方向に探す
  //===================================================================================
  protected T_TYPE SearchUpwards<T_TYPE>() where T_TYPE : class {
    // Walks ancestors nearest first and stops at the first level holding a match. For example, if
    // the parent has none and the grandparent has one, the grandparent's is returned. If no
    // ancestor up to the root has one, null is returned.
    Transform lParent  = transform.parent;
    T_TYPE    lCounter = null;
    while (lParent != null) {
      //コンポーネントを探す
      foreach (Component lComponent in lParent.GetComponents<Component>()) {
        // The as-cast on every component lets T_TYPE be an interface such as ST.ICanvas.
        T_TYPE lFind = lComponent as T_TYPE;
        if (lFind != null) {
          if (lCounter != null) {
            ST.DebugLog.Warning(this, "{0} : \"{1}\" was found multiply in {2}.", 
              name, typeof(T_TYPE).Name, lParent.name);
            // The break only leaves the component loop. lCounter keeps the first match on this
            // level, and the check below then ends the walk.
            break;
          }
          lCounter = lFind;
        }
      }

      if (lCounter != null) {
        break;
      }
      lParent = lParent.parent;
    }
    return lCounter;
  }

  //===================================================================================
  // MonoBehaviour
  //===================================================================================
  protected virtual void Awake() {
    // The canvas is reset before the optional SetUp. With SetUpOnAwake off, SetUp must be called
    // from elsewhere before the converters can use a canvas.
    mCanvas = null;
    if (SetUpOnAwake == true) {
      SetUp();
    }
  }
}
