/*
 * Turns UI event-trigger strings into flipper shots and runs a hold-to-charge state.
 * Button_EventTrigeer records where and when a press started. On release it calls
 * InGameManager.FlipperShot with whether the hold reached PhysicsManager.SkillHoldTime, and for
 * drags it also passes the mouse displacement. FixedUpdate polls the same press time each physics
 * step to start the charge sound and gauge and to put pendulum balls into their charge state.
 * SetEnable(false) clears the press and reverts charging balls. Every change of IsScreenPressed
 * goes through its setter, which plays the Down or Up animation.
 */
using ST;
using System;
using UnityEngine;

public class FlipperController : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    private Vector3 beginPosition = new Vector3();
    private bool isBeginDrag = false;
    private bool _isscreenpressed = false;

    [SerializeField]
    private EdgeCollider2D _edgeCollider2D;
    private bool mIsEnable = true;

    private bool _isPress;
    private DateTime _pressTime;
    private bool _isChargeState;
    public bool IsChargeState { get { return _isChargeState; } }

    /// <summary>
    /// The setter calls Play only when the value actually changes, so PointDown followed by
    /// BeginDrag plays the Down animation once. Each release also ends the charge gauge through
    /// Play.
    /// </summary>
    private bool IsScreenPressed
    {
        get
        {
            return _isscreenpressed;
        }
        set
        {
            if (_isscreenpressed != value)
            {
                _isscreenpressed = value;
                Play();
            }
        }
    }

    public EdgeCollider2D EdgeCollider { get { return _edgeCollider2D; } }

    /// <summary>
    /// Disabling while pressed goes through IsScreenPressed, so the Up animation plays and the
    /// gauge ends, and any ball already in BallCharge is reset. Re-enabling only sets the flag.
    /// </summary>
    public void SetEnable(bool iIs)
    {
        if (mIsEnable != iIs)
        {
            if (!iIs)
            {
                IsScreenPressed = false;
                _isChargeState = false;
                InGameManager ctInstance = InGameManager.Instance;
                foreach (BallController ctController in ctInstance.BallControllers)
                {
                    if (null != ctController && BallState.BallCharge == ctController.Ball.State)
                    {
                        ctController.Ball.ResetChargeState();
                    }
                }
            }
        }
        mIsEnable = iIs;
    }

    private void Play()
    {
        if (IsScreenPressed)
            _animator.Play("Down");
        else
        {
            _animator.Play("Up");
            InGameManager.Instance.fieldLevelManager.EndChargeGauge();
        }
    }

    /// <summary>
    /// Event names must match exactly, and unknown strings are ignored. BeginDrag does not reset
    /// _pressTime, so a drag's hold time still counts from the PointDown before it.
    /// </summary>
    public void Button_EventTrigeer(string myString)
    {
        if (!mIsEnable)
        {
            return;
        }

        if (myString == "PointDown")
        {
            isBeginDrag = false;
            IsScreenPressed = true;
            beginPosition = Input.mousePosition;
            _pressTime = TimeManager.Instance.Now();
        }
        else if (myString == "BeginDrag")
        {
            isBeginDrag = true;
            IsScreenPressed = true;
            beginPosition = Input.mousePosition;
        }
        else if (myString == "PointUp")
        {
            // While a drag is in progress, the release is left to EndDrag so one gesture fires
            // only one shot.
            if (!isBeginDrag)
            {
                if (IsScreenPressed)
                {
                    IsScreenPressed = false;
                    TimeSpan hold = TimeManager.Instance.Now() - _pressTime;
                    // Example: with SkillHoldTime 1.0 and a 1.2 s hold, the first argument is
                    // true. Tap shots always pass a zero direction.
                    InGameManager.Instance.FlipperShot(hold.TotalSeconds >= PhysicsManager.Instance.SkillHoldTime, Vector2.zero);
                }
            }
            _isChargeState = false;
        }
        else if (myString == "EndDrag")
        {
            if (isBeginDrag && IsScreenPressed)
            {
                isBeginDrag = false;

                IsScreenPressed = false;
                Vector3 endPosition = Input.mousePosition;

                // 플리퍼로 Shot하는 경우, 마우스가 시작위치부터 끝위치까지 이동하는 위치값(벡터값)을 계산
                Vector3 dirVec = endPosition - beginPosition;
                TimeSpan hold = TimeManager.Instance.Now() - _pressTime;
                InGameManager.Instance.FlipperShot(hold.TotalSeconds >= PhysicsManager.Instance.SkillHoldTime, dirVec);
            }
            _isChargeState = false;
        }
    }

    /// <summary>
    /// Stops the charge sound if the flipper goes away mid-charge. The null check covers the case
    /// where SoundManager has no instance at that point.
    /// </summary>
    private void OnDestroy()
    {
        if (SingletoneMonobehaviour<SoundManager>.Instance != null)
        {
            SingletoneMonobehaviour<SoundManager>.Instance.StopSound(SOUND_INDEX.se_ball_charge);
        }
    }


    /// <summary>
    /// Charging starts only once the hold passes SkillHoldTime. _isChargeState latches so the sound
    /// starts once, but StartChargeGauge and SetChargeState on live pendulum balls repeat every
    /// step. The early return keeps the stop-sound code below from running while charging, and any
    /// non-charging step stops the sound and clears the flag.
    /// </summary>
    void FixedUpdate()
    {
        if (!mIsEnable)
        {
            return;
        }

        InGameManager ctInstance = InGameManager.Instance;
        if (IsScreenPressed)
        {
            TimeSpan hold = TimeManager.Instance.Now() - _pressTime;
            if (hold.TotalSeconds >= PhysicsManager.Instance.SkillHoldTime)
            {   
                if(_isChargeState == false)
                {
                    SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_charge);
                    _isChargeState = true;
                }
                InGameManager.Instance.fieldLevelManager.StartChargeGauge();
                foreach (BallController ctController in ctInstance.BallControllers)
                {
                    if (null != ctController && ctController.IsActive && ctController.IsLive)
                    {
                        if (BallState.BallPendulum == ctController.Ball.State)
                        {
                            ctController.Ball.SetChargeState();
                        }
                    }
                }
                return;
            }
        }
        SingletoneMonobehaviour<SoundManager>.Instance.StopSound(SOUND_INDEX.se_ball_charge);
        _isChargeState = false;
    }
}
