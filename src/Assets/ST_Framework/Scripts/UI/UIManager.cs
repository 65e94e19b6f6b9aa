/*
 * Singleton that owns the UI. It creates menu and dialog prefabs from resources on demand, caches
 * them by name, and boots, terminates, refreshes and destroys them. Initialize, called through
 * ST_Singleton, must run before anything else: it adds the EventSystem and input module, creates
 * the escape action, registers child ST_Menus and builds the UI camera. The boot helpers go
 * through GetMenu, which instantiates a missing menu via Create, and they refuse when the menu is
 * missing or already booted. The class also does hit tests against UI layers, keeps one loading
 * screen, sends escape to booted enabled menus and passes screen size changes to child ST_UIBase
 * components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using ST;

//! ST_UIManager コンポーネントを追加する
[RequireComponent(typeof(CanvasGroup))]
public class ST_UIManager : ST_Singleton<ST_UIManager> {
  //===================================================================================
  // 定数
  //===================================================================================
  //! ボタンを拾うマスク
  private static readonly LayerMask MASK_UI                 = ST.Unity.GetLayerMask(Layer.UI);
  //! 画面外のボタンを拾うマスク
  private static readonly LayerMask MASK_UI_WITH_IGNORE     = ST.Unity.GetLayerMask(Layer.UI, Layer.UI_IGNORE_RAYCAST);



  //===================================================================================
  // メンバ変数
  //===================================================================================
  //! 画面幅
  private int                             mScreenWidth;
  //! 画面高さ
  private int                             mScreenHeight;
  //! Canvasの為のカメラ
  private Camera                          mCamera           = null;
  //! メニューのテーブル
  private Dictionary<string, ST_Menu>     mMenuMap          = null;
  //! ローディング
  private ST_Loading                      mLoading;
  //! otherを拾うアクション
  private ST_ButtonAction                 mEscapeAction     = null;

  


  //===================================================================================
  // 関数
  //===================================================================================

  //-----------------------------------------------------------------------------------
  //! @brief ダイアログを起動する　子が動いてる場合起動できない
  //-----------------------------------------------------------------------------------
  //! @brief 共通ダイアログが起動可能ならOKボタンのみで起動し、trueを返す
  //===================================================================================
  public bool BootCommonDialogOK(GameObject iResumeObject, string iMessage) {
    // Takes the dialog name from settings and otherwise follows the same path as BootDialogOK.
    return BootDialogOK(ST_Settings.GetInstance().UIName_CommonDialog, iResumeObject, iMessage);
  }

  //-----------------------------------------------------------------------------------
  //! @brief 共通ダイアログが起動可能ならYesNoボタンで起動し、trueを返す
  //===================================================================================
  public bool BootCommonDialogYesNo(GameObject iResumeObject, string iMessage) {
    return BootDialogYesNo(ST_Settings.GetInstance().UIName_CommonDialog, iResumeObject, iMessage);
  }

  //-----------------------------------------------------------------------------------
  //! @brief 共通ダイアログが起動中か調べる
  //===================================================================================
  public bool IsBootCommonDialog() {
    return IsBootDialog(ST_Settings.GetInstance().UIName_CommonDialog);
  }


  //-----------------------------------------------------------------------------------
  //! @brief PURCHASEダイアログが起動可能ならOKボタンのみで起動し、trueを返す
  //===================================================================================
  public bool BootPurchaseDialog(GameObject iResumeObject, string iMessage) {
    return BootDialogOK(ST_Settings.GetInstance().UIName_PurchaseDialog, iResumeObject, iMessage);
  }

  //-----------------------------------------------------------------------------------
  //! @brief PURCHASEダイアログが起動中か調べる
  //===================================================================================
  public bool IsBootPurchaseDialog() {
    return IsBootDialog(ST_Settings.GetInstance().UIName_PurchaseDialog);
  }
  


  //-----------------------------------------------------------------------------------
  //! @brief ダイアログが起動可能ならOKボタンのみで起動し、trueを返す
  //===================================================================================
  public bool BootDialogOK(string iName, GameObject iResumeObject, string iMessage) {
    return BootDialog(iName, iResumeObject, iMessage, ST_Dialog.Button.OK);
  }

  //-----------------------------------------------------------------------------------
  //! @brief ダイアログが起動可能ならYesNoボタンで起動し、trueを返す
  //===================================================================================
  public bool BootDialogYesNo(string iName, GameObject iResumeObject, string iMessage) {
    // The buttons are handed to ST_Dialog.SetUp in this order, NO then YES.
    return BootDialog(iName, iResumeObject, iMessage, ST_Dialog.Button.NO, ST_Dialog.Button.YES);
  }

  //-----------------------------------------------------------------------------------
  //! @brief ダイアログが起動可能なら、指定ボタンで起動し、trueを返す
  //===================================================================================
  public bool BootDialog(string iName, GameObject iResumeObject, string iMessage, params ST_Dialog.Button[] iButtons) {
    // Creating allows the prefab to be instantiated on first use. The result is null if the
    // resource is missing or the instance's root has no ST_Dialog.
    ST_Dialog lDialog = GetMenu<ST_Dialog>(iName, true);
    // An already booted dialog is left as it is, keeping its current message, and the call returns
    // false.
    if (lDialog == null || lDialog.IsBoot() == true) {
      return false;
    }

    // SetUp must come before Boot. If it returns false the dialog is not booted, but the created
    // instance stays cached in the map.
    if (lDialog.SetUp(iMessage, iButtons) == false) {
      return false;
    }

    lDialog.Boot(iResumeObject);
    return true;
  }

  //-----------------------------------------------------------------------------------
  //! @brief ダイアログが起動しているか調べる
  //===================================================================================
  public bool IsBootDialog(string iName) {
    // Checking never instantiates, but an unknown name still gets a null entry added to the map.
    ST_Dialog lDialog = GetMenu<ST_Dialog>(iName, false);
    return (lDialog != null && lDialog.IsBoot() == true);
  }



  //-----------------------------------------------------------------------------------
  //! @brief メニューが起動可能なら起動し、trueを返す
  //===================================================================================
  public bool BootMenu(string iName) {
    // The cast picks the GameObject overload, because a bare null would match both the GameObject
    // and the ST_Menu overloads.
    return BootMenu(iName, (GameObject)null);
  }

  //-----------------------------------------------------------------------------------
  //! @brief メニューが起動可能なら、指定リジューム先で起動し、trueを返す
  //===================================================================================
  public bool BootMenu(string iName, GameObject iResumeObject) {
    ST_Menu lMenu = GetMenu<ST_Menu>(iName, true);
    if (lMenu == null || lMenu.IsBoot() == true) {
      return false;
    }

    lMenu.Boot(iResumeObject);
    return true;
  }
	
  //-----------------------------------------------------------------------------------
  //! @brief メニューが起動可能なら、親の起動で起動し、trueを返す
  //===================================================================================
  public bool BootMenu(string iName, ST_Menu iParent) {
    ST_Menu lMenu = GetMenu<ST_Menu>(iName, true);
    if (lMenu == null || lMenu.IsBoot() == true) {
      return false;
    }

    // Booting is left to the parent's BootChild, and a null iParent throws here.
    iParent.BootChild(lMenu);
    return true;
  }


  //-----------------------------------------------------------------------------------
  //! @brief 名前からメニューを取得する
  //===================================================================================
  public T_MENU GetMenu<T_MENU>(string iName, bool iIsCreate) where T_MENU : ST_Menu {
    // A null value in the map means the name is known but has no instance, so every name ever
    // looked up stays as a key.
    if (mMenuMap.ContainsKey(iName) == false) {
      //記録なし
      mMenuMap.Add(iName, null);
    }
    ST_Menu lMenu = mMenuMap[iName];
    if (lMenu == null && iIsCreate == true) {
      //まだ作られていなかったら作る　無ければnull
      lMenu = Create<T_MENU>(iName, false);
      mMenuMap[iName] = lMenu;
    }
    // The as-cast returns null when the cached menu is of another type, for example a plain
    // ST_Menu requested as ST_Dialog.
    return lMenu as T_MENU;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 起動していないUIを全て削除する
  //===================================================================================
  public void DestroyUnusedMenus() {
    // The keys are copied first, because removing from a Dictionary while enumerating its Keys
    // throws InvalidOperationException.
    string[] lKeys = new string[mMenuMap.Count];
    mMenuMap.Keys.CopyTo(lKeys, 0);

    foreach (string lKey in lKeys) {
      ST_Menu lMenu = mMenuMap[lKey];
      // Null entries are kept. Only unbooted instances are destroyed and their keys removed, so a
      // later GetMenu rebuilds them from the prefab.
      if (lMenu != null && lMenu.IsBoot() == false) {
        GameObject.Destroy(lMenu.gameObject);
        mMenuMap.Remove(lKey);
      }
    }
  }



  //-----------------------------------------------------------------------------------
  //! @brief UIを作る
  //===================================================================================
  public T_TYPE Create<T_TYPE>(string iName, bool iIsLocalize = false) where T_TYPE : Component {
    // Parents the new UI under this manager's transform.
    return Create<T_TYPE>(iName, transform, iIsLocalize);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UIを作る
  //===================================================================================
  public T_TYPE Create<T_TYPE>(string iName, Transform iParent) where T_TYPE : Component {
    return Create<T_TYPE>(iName, iParent, false);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UIを作る
  //===================================================================================
  public T_TYPE Create<T_TYPE>(string iName, Transform iParent, bool iIsLocalize) where T_TYPE : Component {
    ST_Localize   lLanguage = ST_Singleton<ST_Localize>.GetInstance();

    // The resource path is UIResourcePath + "/" + the name, for example "UI/Title" when
    // UIResourcePath is "UI".
    string        lPath = ST_Settings.GetInstance().UIResourcePath + "/" + iName;
    RectTransform lPrefab = null;

    //言語ごとのリソースが使われるかも
    if (iIsLocalize == true) {
      // The language-specific path is tried only when iIsLocalize is set. Otherwise, or if nothing
      // is found there, the plain path is used.
      string lLocalizePath = lLanguage.GetLocalizeResourcePath(lPath);
      lPrefab = ST.Resources.Get<RectTransform>(lLocalizePath);
    }

    //無ければ標準
    if (lPrefab == null) {
      lPrefab = ST.Resources.Get<RectTransform>(lPath);
    }

    if (lPrefab == null) {
      DebugLog.Error("Resource is not found. [{0}]", iName);
      return null;
    }

    CanvasScaler lCanvasScaler = lPrefab.GetComponent<CanvasScaler>();
    // A mismatch with the resolution in settings only logs a warning, and the UI is still created.
    if (lCanvasScaler != null && lCanvasScaler.referenceResolution != ST_Settings.GetInstance().BasedResolution) {
      DebugLog.Warning("Reference resolution is different from ST_Settings. [{0}]", iName);
    }
    
    // The name and local transform are set from the prefab after instancing, so the result does
    // not depend on how the instancing call treats them.
    RectTransform lUI = ST.Unity.Instantiate(lPrefab, iParent);
    lUI.name                  = lPrefab.name;
    lUI.localPosition         = lPrefab.localPosition;
    lUI.localRotation         = lPrefab.localRotation;
    lUI.localScale            = lPrefab.localScale;
    // Looks only at the root object, and returns null when the type is absent there.
    return lUI.GetComponent<T_TYPE>();
  }
  


  //-----------------------------------------------------------------------------------
  //! @brief 全てのメニューを更新する
  //===================================================================================
  public void UpdateStatusAll() {
    // Names that have no instance are skipped.
    foreach (ST_Menu lMenu in mMenuMap.Values) {
      if (lMenu != null) {
        lMenu.UpdateStatus();
      }
    }
  }

  //-----------------------------------------------------------------------------------
  //! @brief UI付近のタッチか調べる
  //===================================================================================
  public bool IsBetweenWithIgnore(Vector2 iPosition) {
    return IsBetweenWithIgnore(iPosition, null);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UI付近のタッチか調べる
  //===================================================================================
  public bool IsBetweenWithIgnore(Vector2 iPosition, GameObject iSelf) {
    return IsBetween(iPosition, iSelf, MASK_UI_WITH_IGNORE);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UI付近のタッチか調べる
  //===================================================================================
  public bool IsBetween(Vector2 iPosition) {
    return IsBetween(iPosition, null);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UI付近のタッチか調べる
  //===================================================================================
  public bool IsBetween(Vector2 iPosition, GameObject iSelf) {
    return IsBetween(iPosition, iSelf, MASK_UI);
  }

  //-----------------------------------------------------------------------------------
  //! @brief UI付近のタッチか調べる
  //===================================================================================
  private bool IsBetween(Vector2 iPosition, GameObject iSelf, LayerMask iMask) {
    // A fresh pointer at iPosition is run through all raycasters of EventSystem.current, so an
    // EventSystem must exist, as Initialize provides.
    PointerEventData          lPointer  = new PointerEventData(EventSystem.current);
    List<RaycastResult>       lResult   = new List<RaycastResult>();

    lPointer.position       = iPosition;
    EventSystem.current.RaycastAll(lPointer, lResult);

    foreach (RaycastResult lRay in lResult) {
      // iSelf lets a caller ignore its own object, so only something else under the point counts.
      if (iSelf != null && lRay.gameObject == iSelf) {
        continue;
      }
      // The hit's layer becomes a one-bit mask and is ANDed with iMask. The first qualifying hit
      // in the EventSystem's result order returns true.
      if ((ST.Unity.GetLayerMask(lRay.gameObject.layer) & iMask) != 0) {//ぶつかったか
        return true;
      }
    }

    return false;
  }

  //-----------------------------------------------------------------------------------
  //! @brief メニューが終了するのを待つ
  //===================================================================================
  public YieldInstruction TerminateAndWaitMenu(string iName) {
    // The returned Coroutine can be yielded on by a calling coroutine. It runs on this manager, so
    // it stops if the manager is disabled or destroyed.
    return StartCoroutine(TerminateAndWaitMenuProcess(iName));
  }

  //-------------------------------------------------------------------------------------
  //! 終了後最初のフレームを跨いで処理を続けたいときは
  //! StartCoroutine内でTerminateAndWaitMenuを使用してください
  //-------------------------------------------------------------------------------------
  private IEnumerator TerminateAndWaitMenuProcess(string iName) {
    // The menu is never created here. An unknown or unbooted menu ends the wait at once.
    ST_Menu lMenu = GetMenu<ST_Menu>(iName, false);
    if (lMenu != null && lMenu.IsBoot() == true) {
      lMenu.Terminate();
      // Polls once per frame until the menu reports that it is no longer booted.
      while (lMenu.IsBoot() == true) {
        yield return null;
      }
    }
  }



  //-----------------------------------------------------------------------------------
  //! @brief ローディングを出す
  //===================================================================================
  public void StartLoading() {
    // Only one loading screen exists at a time, and a second call is ignored.
    if (mLoading != null) {
      return;
    }

    // The false argument is iIsLocalize. The loading screen is kept outside mMenuMap, so
    // DestroyUnusedMenus never touches it and DispatchEscape reaches it separately. A missing
    // resource gives null, and Boot then throws.
    mLoading = Create<ST_Loading>(ST_Settings.GetInstance().UIName_Loading, false);
    mLoading.Boot(null);
  }

  //-----------------------------------------------------------------------------------
  //! @brief ローディングを取ってくる
  //===================================================================================
  public ST_Loading GetLoading() {
    return mLoading;
  }

  //-----------------------------------------------------------------------------------
  //! @brief ローディングを消す
  //===================================================================================
  public void FinishLoading() {
    if (mLoading == null) {
      return;
    }

    // Terminate and Destroy happen in the same call. Clearing the reference lets StartLoading
    // create a new one.
    mLoading.Terminate();
    GameObject.Destroy(mLoading.gameObject);
    mLoading = null;
  }



  //-----------------------------------------------------------------------------------
  //! @brief 終了ボタンイベントを実行する
  //===================================================================================
  public void DispatchEscape() {
    //とりあえず全てのメニューを取ってくる
    ST_Menu[] lMenus = new ST_Menu[mMenuMap.Count];
    // The array is sized to the whole map and filled from the front. The unused slots stay null
    // and are skipped below.
    int       lCount = 0;
    // Menus are collected first and sent the action from the array, so handlers that change
    // mMenuMap, such as booting a menu through GetMenu, do not break this enumeration.
    foreach (ST_Menu lMenu in mMenuMap.Values) {
      if (lMenu == null) {
        continue;
      }
      //起動してないメニューにはイベントを送れない
      if (lMenu.IsBoot() == false) {
        continue;
      }
      //操作できないメニューにはイベントを送れない
      if (lMenu.IsEnabled() == false) {
        continue;
      }
      lMenus[lCount++] = lMenu;
    }

    //リストに従ってアクションの選定を行う
    foreach (ST_Menu lMenu in lMenus) {
      // Every booted, enabled menu receives the same escape action, and the return value is
      // ignored.
      if (lMenu == null) {
        continue;
      }
      (lMenu as IUIActionHandler).OnButtonPressed(mEscapeAction);
    }

    //ローディング中はローディングにも送る
    if (mLoading != null) {
      (mLoading as IUIActionHandler).OnButtonPressed(mEscapeAction);
    }
  }
  
  //-----------------------------------------------------------------------------------
  //! @brief カメラを取ってくる
  //===================================================================================
  public Camera GetCamera() {
    // The camera is built once and lazily. Initialize calls this, so it exists from startup. It is
    // placed under the manager's parent, not under the manager.
    if (mCamera == null) {
      GameObject lCameraObj = ST.Unity.CreateGameObject("ST_UICamera", transform.parent);
      lCameraObj.layer      = LayerMask.NameToLayer("UI");
      Transform lCameraTrans = lCameraObj.transform;
      // With near 1 and far 1025, a camera at local z -513 sees local z from -512 to +512,
      // assuming the parent is not rotated or scaled.
      lCameraTrans.localPosition = new Vector3(0, 0, -513);
      mCamera               = lCameraObj.AddComponent<Camera>();
      // The depth-only clear keeps what lower-depth cameras drew, and depth 100 draws after
      // cameras with lower depth.
      mCamera.clearFlags    = CameraClearFlags.Depth;
      mCamera.cullingMask   = ST.Unity.GetLayerMask(Layer.UI, Layer.UI_IGNORE_RAYCAST);
      mCamera.orthographic  = true;
      // Half the reference height makes one world unit equal one reference pixel vertically. For
      // example, a height of 1920 gives a size of 960.
      mCamera.orthographicSize  = ST_Settings.GetInstance().BasedResolution.y * 0.5f;
      mCamera.nearClipPlane = 1f;
      mCamera.farClipPlane  = 1025f;
      mCamera.depth         = 100f;
    }
    return mCamera;
  }



  //-------------------------------------------------------------------------------------
  //! @brief 解像度が変わっていたら、全てのUIに通知する
  //-------------------------------------------------------------------------------------
  public void CheckResolutionChanged() {
    // The stored size starts at 0, so the first call notifies every UI unless the screen reports
    // zero size.
    if (Screen.width != mScreenWidth || Screen.height != mScreenHeight) {
      // Includes this object and active children. Inactive objects are not returned by this
      // overload, so they miss the notification.
      foreach (ST_UIBase lUI in GetComponentsInChildren<ST_UIBase>()) {
        lUI.OnResolutionChanged();
      }
      mScreenWidth    = Screen.width;
      mScreenHeight   = Screen.height;
    }
  }

  //===================================================================================
  // ST_Singleton
  //===================================================================================
  protected override void Initialize() {
    //EventSystemの設定
    gameObject.AddComponent<EventSystem>();
    gameObject.AddComponent<StandaloneInputModule>();
    
    //Colliderによる見えないRaycasterである"GraphicRaycaster"の代わりを剛体に行わせる
    if (ST_Settings.GetInstance().IsUseUIColliders == true) {
      // Added only when the setting is on, and kinematic so physics does not move the manager.
      gameObject.AddComponent<Rigidbody>().isKinematic = true;
    }

    mCamera           = null;
    // The map is created here, so every member that uses it needs Initialize to have run.
    mMenuMap          = new Dictionary<string, ST_Menu>();
    mLoading          = null;
    // This one escape action instance is sent by DispatchEscape. Its ButtonType is set below.
    mEscapeAction     = gameObject.AddComponent<ST_ButtonAction>();

    // Menus already in the hierarchy are registered by GameObject name. When two share a name, the
    // later one wins, and inactive menus are not found.
    foreach (ST_Menu lMenu in transform.GetComponentsInChildren<ST_Menu>()) {
      mMenuMap[lMenu.name] = lMenu;
    }

    mEscapeAction.ButtonType = ST_ButtonAction.Type.ESCAPE;

    // Builds the UI camera now rather than on first use.
    GetCamera();
  }
}
