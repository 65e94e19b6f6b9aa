/*
 * A trigger gimmick that catches a ball, holds it at its own centre and launches it along its
 * local up direction. Update runs a cycle of states. NONE waits out a cooldown, and STANDBY arms
 * the trigger. OnTriggerEnter2D then catches a ball and moves to SHOTSTANDBY, which keeps the ball
 * paused in place for mShotWaitTime. SHOT calls ShotBall and returns to NONE. Both timers advance
 * only while InGameManager's DeltaTime is positive, so a paused game freezes the cycle.
 */
using UnityEngine;

public class GimmickBoostController : GimmickController
{
    /// <summary>
    /// Seconds between a launch and the next arming. With the default, the booster re-arms about
    /// 0.5 s after each shot.
    /// </summary>
    private const float INTERVAL = 0.5f;

    [SerializeField]
    private Animator _animator;

    bool mIsBooster = false;
    private float mShotTime = 0f;

    private enum BoostState
    {
        NONE,
        STANDBY,
        SHOTSTANDBY,
        SHOT,
    }
    
    private BoostState mState = BoostState.NONE;
    private float mShotTimeCounter = 0f;
    private Ball mShotTargetBall = null;
    private float mShotWaitTime = 1.0f;
    private float mNextShotCoolTime = INTERVAL;

    /// <summary>
    /// Only the STANDBY state catches a ball, so one ball is held at a time and balls entering in
    /// other states pass through untouched. The caught ball is stopped, made kinematic, paused and
    /// snapped to the gimmick's position.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        base.OnTriggerEnter2D(col);


        Ball  ball  = col.GetComponent<Ball>();
        if( ball == null)
            return;

        if (mState == BoostState.STANDBY)
        {
            ball.ResetVelocity();
            mState = BoostState.SHOTSTANDBY;
            mShotTimeCounter = 0f;
            ball.CurveVelocity = Vector2.zero;
            mShotTargetBall = ball;
            ball.Position = transform.position;
            ball.GetRigidbody().isKinematic = true;
            ball.Pause();
            _animator.Play("Booster_Fire");
            SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_eff_gimmik_boostereat", 0, transform.position, transform.rotation, null);
            mIsBooster = true;
        }
    }

    /// <summary>
    /// Launch speed is _gimmickData.type_value, or 10 without table data. The direction is the
    /// transform's rotation applied to up; for example, a 90° z rotation sends the ball along -x.
    /// </summary>
    private void ShotBall()
    {
        if (mShotTargetBall == null)
        {
            return;
        }
        mShotTargetBall.ResetVelocity();
        mShotTargetBall.Resume();
        mShotTargetBall.GetRigidbody().velocity = (transform.rotation * Vector3.up) * (null != _gimmickData ? _gimmickData.type_value : 10f);

        Debug.Log(transform.rotation + "_________________" + transform.position + "_________________" + mShotTargetBall.Velocity);
        SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_eff_gimmik_boost", 0, transform.position, transform.rotation, null);
        mIsBooster = false;
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_lane_through);
        Collider2D col = GetComponent<Collider2D>();
        mShotTargetBall = null;

        // Every launch credits hit score under this gimmick's create index.
        InGameManager.Instance.AddGimmickScore(this.mCreateIndex, this.mHitScorePoint, transform);
    }

    protected override void Awake()
    {
        base.Awake();
        Trigger = true;
    }

    private void Start()
    {
        mShotTargetBall = null;
        mState = BoostState.NONE;
        mIsBooster = false;
        mShotTimeCounter = 0f;
    }

    private void Update()
    {
        switch (mState)
        {
            case BoostState.NONE:
                if (InGameManager.Instance.DeltaTime > 0)
                {
                    mShotTimeCounter += Time.deltaTime;
                }
                if (mShotTimeCounter >= mNextShotCoolTime)
                {
                    mState = BoostState.STANDBY;
                    mShotTimeCounter = 0f;
                }
                break;
            case BoostState.SHOTSTANDBY:
                if (mShotTargetBall == null)
                {
                    return;
                }
                // If something resumed the ball during the wait, it is paused and snapped back to
                // the centre again on each frame.
                if (!mShotTargetBall.IsPause)
                {
                    mShotTargetBall.Pause();
                    mShotTargetBall.Position = transform.position;
                }
                if (InGameManager.Instance.DeltaTime > 0)
                {
                mShotTimeCounter += Time.deltaTime;
                }
                if (mShotTimeCounter >= mShotWaitTime)
                {
                    mState = BoostState.SHOT;
                    mShotTimeCounter = 0f;
                }
                break;
            // SHOT lasts a single frame: the ball is launched and the cooldown starts.
            case BoostState.SHOT:
                ShotBall();
                mState = BoostState.NONE;
                break;
        }
    }

    /// <summary>
    /// Draws the launch direction as a 100-unit red line in the editor.
    /// </summary>
    private void OnDrawGizmos()
    {
        Vector3 dir = transform.position + transform.rotation * Vector3.up * 100f;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, dir);
    }
}
