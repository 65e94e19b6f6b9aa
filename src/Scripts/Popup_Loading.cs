/*
 * Runs a loading overlay as a small state machine that moves from CLOSE to OPEN to IDLE and back
 * to CLOSE, with each step timed by Invoke after an animation. Close can arrive while the open
 * animation is still playing; it then only sets _isWaitClose and stores its callback, and
 * OnFinishOpen starts the closing animation itself. Once closed, the overlay may boot the tutorial
 * and then deactivates its GameObject.
 */
using UnityEngine;

public class Popup_Loading : MonoBehaviour
{
    //### Serialize Fields ##########################################################################################

    [SerializeField] private Animator _animator;

    private POPUP_LOADING_STATE      _state = POPUP_LOADING_STATE.CLOSE;
    private bool                    _isWaitClose;
    private System.Action           _onFinishOpenAnimation;
    private System.Action           _onFinishCloseAnimation;

    public enum POPUP_LOADING_STATE
    {
        OPEN,
        IDLE,
        CLOSE,
    }

    public void Open(System.Action onFinishOpenAnimation)
    {
        this.gameObject.SetActive(true);

        _isWaitClose                = false;
        _state                      = POPUP_LOADING_STATE.OPEN;
        _onFinishOpenAnimation      = onFinishOpenAnimation;

        this.gameObject.SetActive(true);

        if(_animator != null)
        {
            _animator.Play("close");

            // The wait is never shorter than 3 seconds: an animation of 1.2 seconds still waits
            // 3.0, and one of 4.5 seconds waits 4.5.
            float length = Mathf.Max(Util.GetAnimationLength(_animator, "close"), 3.0f);
            if(length > 0.0f)
            {
                // Invoke calls the method by its name after the delay, so renaming OnFinishOpen
                // must be matched in this string.
                Invoke("OnFinishOpen", length);
            }
            else
            {
                OnFinishOpen();
            }
        }
    }

    void OnFinishOpen()
    {
        Util.Invoke(_onFinishOpenAnimation);

        // A Close that came during the open animation is carried out here instead of being lost.
        if(_isWaitClose)
        {
            CloseUi();
        }
        else
        {
            _state = POPUP_LOADING_STATE.IDLE;
        }
    }

    public void Close(System.Action onFinishCloseAnimation)
    {
        _onFinishCloseAnimation = onFinishCloseAnimation;
        _isWaitClose            = true;

        // Only IDLE starts closing at once; in OPEN the pending flag is picked up later by
        // OnFinishOpen.
        if(_state == POPUP_LOADING_STATE.IDLE)
        {
            CloseUi();
        }
    }

    void CloseUi()
    {
        if(_animator != null)
        {
            _animator.Play("open");

            float length = Mathf.Max(Util.GetAnimationLength(_animator, "open"), 3.0f);
            if(length > 0.0f)
            {
                Invoke("OnFinishClose", length);
            }
            else
            {
                OnFinishClose();
            }
        }
    }

    void OnFinishClose()
    {
        _isWaitClose = false;
        _state = POPUP_LOADING_STATE.CLOSE;
        Util.Invoke(_onFinishCloseAnimation);


        // The tutorial boots only when it is not yet done and the current scene is not the login
        // scene.
        if(!Singletone<UserDataManager>.Instance.IsTutorialDone() &&
            SingletoneMonobehaviour<SceneControl>.Instance.sceneState != SceneControl.SCENE_STATE.LOGIN)
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }

        this.gameObject.SetActive(false);
    }


    protected void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }

    void OnClickBackButton()
    {
     
    }
}
