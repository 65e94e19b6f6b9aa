/*
 * Menus form a chain through mParent and mChild. Boot shows a menu, and BootChild boots one child
 * with the parent as its resume object. Terminate closes the child chain first, then itself,
 * re-enables the parent and sends OnResume. A menu accepts button presses only while booted with
 * no child, enforced in the explicit IUIActionHandler method, and it mirrors that state onto an
 * optional CanvasGroup.
 */
using UnityEngine;
using ST;

//! メニュー: Boot で起動(表示)し、Terminate で終了(非表示)する。子メニューが起動している間は操作できない
public class ST_Menu : MonoBehaviour, IUIActionHandler {
  //! 起動中か
  private bool          mIsBoot       = false;
  //! 終了時に OnResume を受け取るオブジェクト
  private GameObject    mResumeObject = null;
  //! 親メニュー
  private ST_Menu       mParent       = null;
  //! 起動中の子メニュー
  private ST_Menu       mChild        = null;


  public bool IsBoot() {
    return mIsBoot;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 操作できるか (起動中で子メニューが無い)
  //===================================================================================
  public bool IsEnabled() {
    return mIsBoot == true && mChild == null;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 起動する　起動中ならfalse
  //===================================================================================
  public virtual bool Boot(GameObject iResumeObject) {
    // A menu boots once until terminated; a second Boot is refused without touching the resume
    // object.
    if (mIsBoot == true) {
      return false;
    }

    mIsBoot       = true;
    mResumeObject = iResumeObject;
    gameObject.SetActive(true);
    UpdateStatus();
    return true;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 子メニューを起動する　終了すると自分が操作できるようになる
  //===================================================================================
  public bool BootChild(ST_Menu iChild) {
    // Only one child at a time; the child gets this GameObject as its resume object, so this menu
    // receives OnResume when the child ends.
    if (mChild != null || iChild.Boot(gameObject) == false) {
      return false;
    }

    iChild.mParent = this;
    // Set before UpdateStatus, so this menu's CanvasGroup turns non-interactable while the child
    // runs.
    mChild         = iChild;
    UpdateStatus();
    return true;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 終了する　子メニューも終了し、リジューム先に OnResume を送る
  //===================================================================================
  public virtual void Terminate() {
    if (mIsBoot == false) {
      return;
    }

    if (mChild != null) {
      // The child's own Terminate clears mChild here, so nested menus close deepest first.
      mChild.Terminate();
    }

    mIsBoot = false;
    gameObject.SetActive(false);

    if (mParent != null) {
      mParent.mChild = null;
      mParent.UpdateStatus();
      mParent = null;
    }

    // The resume object is copied and cleared before sending, and mIsBoot is already false. An
    // OnResume handler can therefore Boot this menu again with a new resume object without it
    // being wiped.
    GameObject lResume = mResumeObject;
    mResumeObject = null;
    if (lResume != null) {
      // SendMessage reaches every MonoBehaviour on the resume object, and an object with no
      // receiver is allowed.
      lResume.SendMessage("OnResume", this, SendMessageOptions.DontRequireReceiver);
    }
  }

  //-----------------------------------------------------------------------------------
  //! @brief 状態を表示に反映する　操作できない間はボタンを押せない
  //===================================================================================
  public virtual void UpdateStatus() {
    // Without a CanvasGroup nothing changes visually; presses are still refused by the
    // IUIActionHandler gate.
    CanvasGroup lGroup = GetComponent<CanvasGroup>();
    if (lGroup != null) {
      lGroup.interactable = IsEnabled();
    }
  }

  //-----------------------------------------------------------------------------------
  //! @brief ボタンが押された　処理したらtrue
  //===================================================================================
  protected virtual bool OnButtonPressed(ST_ButtonAction iButton) {
    return false;
  }

  bool IUIActionHandler.OnButtonPressed(ST_ButtonAction iButton) {
    // A disabled menu answers false, which also stops ST_ButtonAction.Dispatch from trying outer
    // handlers.
    if (IsEnabled() == false) {
      return false;
    }
    return OnButtonPressed(iButton);
  }

  //===================================================================================
  // MonoBehaviour
  //===================================================================================
  //! 非表示で作られたメニューは Boot の SetActive で初めて Awake する: 起動状態はここで戻さない
  protected virtual void Awake() {
  }
}
