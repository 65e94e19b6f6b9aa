/*
 * A target gate that opens only when every linked switch is on and closes when any linked switch
 * is off. Linked switches are keys in _linkGimmicks with their on/off state. OnTouchSwitch flips
 * the touching switch's entry and then decides which way to move. TurnOn and TurnOff play door
 * animations, and their effects land when the clip ends through a coroutine. _isIdle is true only
 * while the gate is closed and settled, so TurnOn is tried only from that state and TurnOff only
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GimmickSwitchActionController : GimmickController
{
    private Animator _animator;
    private bool _isIdle = false;

    private Dictionary<GimmickSwitchController, bool> _linkGimmicks = new Dictionary<GimmickSwitchController, bool>();

    public override void Initialize(GameObject gimmickObj, static_gimmick_item tableItem)
    {
        base.Initialize(gimmickObj, tableItem);

        Animator[] cts = gimmickObj.GetComponentsInChildren<Animator>(true);
        if (null == cts || cts.Length == 0)
        {
            return;
        }
        _animator = cts[0];
    }

    /// <summary>
    /// 연결
    /// </summary>
    /// <param name="gimmickSwitchController"></param>
    public void AddLnkGimmick(GimmickSwitchController gimmickSwitchController)
    {
        if (_linkGimmicks.ContainsKey(gimmickSwitchController))
        {
            return;
        }

        _linkGimmicks.Add(gimmickSwitchController, false);
    }

    /// <summary>
    /// Removes every link, so switches must be added again.
    /// </summary>
    public void RelinkAll()
    {
        _linkGimmicks.Clear();
    }

    /// <summary>
    /// 연결 해제
    /// </summary>
    /// <param name="gimmickSwitchController"></param>
    public void Delink(GimmickSwitchController gimmickSwitchController)
    {
        if (!_linkGimmicks.ContainsKey(gimmickSwitchController))
        {
            return;
        }

        _linkGimmicks.Remove(gimmickSwitchController);
    }

    /// <summary>
    /// 스위치 실행 전이
    /// </summary>
    /// <param name="gimmickSwitchController"></param>
    public void OnTouchSwitch(GimmickSwitchController gimmickSwitchController)
    {
        bool blValue = true;
        if (_linkGimmicks.ContainsKey(gimmickSwitchController))
        {
            _linkGimmicks[gimmickSwitchController] ^= blValue; // ^ : XOR 연산자 : 비트가 다르면 1, 같으면 0
        }

        foreach (KeyValuePair<GimmickSwitchController, bool> pair in _linkGimmicks)
        {
            if (!pair.Value)
            {
                if (!_isIdle)
                {
                    TurnOff();
                }
                return;
            }
        }
        
        if (_isIdle)
        {
            TurnOn();
        }
    }

    /// <summary>
    /// Returns early while the collider is still off, which covers the whole opening animation.
    /// After the close clip, every linked switch is set off both in its animator and in the map.
    /// The loop runs over a copy because it writes into _linkGimmicks.
    /// </summary>
    protected virtual void TurnOff()
    {
        if (!ActiveCollider)
        {
            return;
        }

        ActiveCollider = false;

        _isIdle = false;

        Play("Gimmik_Target_Close", () =>
        {
            _isIdle = true;

            Dictionary<GimmickSwitchController, bool> tempDicGimmicks = new Dictionary<GimmickSwitchController, bool>(_linkGimmicks);
            foreach (KeyValuePair<GimmickSwitchController, bool> pair in tempDicGimmicks)
            {
                pair.Key.SetSwitchState(false);
                _linkGimmicks[pair.Key] = false;
            }
        });
    }

    /// <summary>
    /// The collider turns on and the completion sound plays only after the open clip finishes.
    /// _isIdle stays false while the gate is open.
    /// </summary>
    protected virtual void TurnOn()
    {
        if (ActiveCollider)
        {
            return;
        }

        _isIdle = false;

        Play("Gimmik_Target_Open", () =>
        {
            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_target_complete);

            ActiveCollider = true;
        });
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);

        Play("Gimmik_Target_Open_Hit", null);
    }

    /// <summary>
    /// Update(0) applies the new state at once so the clip info reports the new clip's length.
    /// Without an animator, the callback runs immediately. A null callback starts no coroutine.
    /// </summary>
    private void Play(string stateName, Action onFinish)
    {
        if (null == _animator)
        {
            Util.Invoke(onFinish);
            return;
        }

        _animator.Play(stateName);
        _animator.Update(0f);

        AnimatorClipInfo[] clipInfos = _animator.GetCurrentAnimatorClipInfo(0);
        float length = clipInfos.Length > 0 ? clipInfos[0].clip.length : 0f;

        if (null != onFinish)
        {
            StartCoroutine(OpenDoor(length, onFinish));
        }
    }

    private IEnumerator OpenDoor(float length, Action onFinish)
    {
        yield return new WaitForSeconds(length);
        Util.Invoke(onFinish);
    }

    /// <summary>
    /// The gate starts closed, with its collider off.
    /// </summary>
    void Start(){
        ActiveCollider = false;
        _isIdle = true;
    }

    void Update ()
    {
    }
}
