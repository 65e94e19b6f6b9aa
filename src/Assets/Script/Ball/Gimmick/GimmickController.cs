/*
 * Base class for field gimmicks. Create instantiates a gimmick prefab from a table row, places and
 * scales it, and fills the first GimmickController found under it with direction, table element,
 * link index, scores and create index before registering it with GimmickManager. Initialize
 * separately stores the gimmick object and table data and collects its animators.
 * OnCollisionEnter2D scores ball hits, plays a field animation and picks a sound by gimmick_id,
 * and OnTriggerEnter2D handles trigger gimmicks. Subclasses override these handlers and call the
 * base versions.
 */
using ST;
using System;
using UnityEngine;
using System.Collections.Generic;

public class GimmickController : BumperCollision
{
    /// <summary>
    /// Set only by Initialize. Element, which Create sets, is a separate property, so GimmickType
    /// and hit sounds depend on Initialize having run.
    /// </summary>
    protected static_gimmick_item _gimmickData;
    protected GameObject _gimmickObj;
    protected Animator[] mAnimators;

    /// <summary>
    /// Invoked on a hit only when no animators were collected.
    /// </summary>
    public Action hitControl;

    protected uint mHitScorePoint;
    protected uint mKillScorePoint;

    protected int mCreateIndex;

    /// <summary>
    /// -1 means no linked gimmick, matching the default of Create's itLinkIndex.
    /// </summary>
    public GimmickController()
    {
        LinkGimmickIndex = -1;
        Element = null;
    }
    public static_gimmick_item Element { get; private set; }
    public int LinkGimmickIndex { get; private set; }
    protected Vector3 Direction { get; private set; }

    public void SetHitScorePoint(uint iScore)
    {
        this.mHitScorePoint = iScore;
    }

    public void SetKillScorePoint(uint iScore)
    {
        this.mKillScorePoint = iScore;
    }

    public uint GetHitScorePoint()
    {
        return mHitScorePoint;
    }

    public uint GetKillScorePoint()
    {
        return mKillScorePoint;
    }

    ~GimmickController()
    {
        GimmickManager.Remove(this);
    }
    void OnDestroy()
    {
        GimmickManager.Remove(this);
    }

    /// <summary>
    /// Returns -1 when there is no table data.
    /// </summary>
    public int GimmickType
    {
        get
        {
            if (null != _gimmickData)
                return _gimmickData.type;
            return -1;
        }
    }

    public GameObject gimmickObj
    {
        get
        {
            return _gimmickObj;
        }
    }

    public virtual void Initialize(GameObject gimmickObj, static_gimmick_item tableItem)
    {
        _gimmickObj = gimmickObj;
        _gimmickData = tableItem;

        createAnimators();
    }

    /// <summary>
    /// Rebuilds the animator list only when it is empty. GimmickHitCountController calls this from
    /// its OnEnable.
    /// </summary>
    protected void OnEnabled()
    {
        if (mAnimators.Length == 0)
        {
            createAnimators();
        }
    }

    /// <summary>
    /// Animators are collected from the whole gimmick object, children included. When there is more
    /// than one, the last starts at its default state. Missing table data is logged, but the
    /// animators are still kept.
    /// </summary>
    private void createAnimators()
    {
        if (null != _gimmickObj)
        {
            mAnimators = _gimmickObj.GetComponentsInChildren<Animator>();
            if (mAnimators != null && mAnimators.Length > 0)
            {
                //애니메이션 실행 줄에 있는 에니메이션 실시
                if (mAnimators.Length > 1)
                {
                    mAnimators[mAnimators.Length - 1].Play(0);
                }
            }

            if (_gimmickData == null)
            {
                JJDebug.LogError("No gimmick table item : " + _gimmickObj.name);
            }
        }
    }

    /// <summary>
    /// Non-ball collisions return before base handling. Score is added before the table-data check,
    /// so gimmicks without data still score.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        Ball ball = collision.gameObject.GetComponent<Ball>();

        if (null == ball) return;

        base.OnCollisionEnter2D(collision);

        InGameManager.Instance.AddGimmickScore(this.mCreateIndex, this.mHitScorePoint, this.transform);
        InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.GimmickHit);

        if(mAnimators != null && mAnimators.Length > 0)
        {
            mAnimators[0].Play(0);
        }
        else if( null != hitControl)
        {
            hitControl();
        }

        if (null == _gimmickData)
            return;

        // gimmick_id selects the hit sound, and ids not listed use the same sound as id 3.
        switch (_gimmickData.gimmick_id)
        {
            case 2:
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_spinner_spin);
                break;
                case 3:// 점수 가산 기믹
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_attack_gimmick);
                break;
            case 4:
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_springshot_gimmick);
                break;
            case 5:
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_attack_ball);
                break;
            case 6:// 히트 기믹
                // Id 6 also fires the Start trigger on the first animator.
                mAnimators[0].SetTrigger("Start");
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_target_hit);
                break;
            case 8:
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_score_count_up);
                break;
            default:
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_attack_gimmick);
                break;
        }
    }

    /// <summary>
    /// Returns null when the root or element is null or the prefab cannot be set up. Rotation is
    /// skipped for gimmick_id 28, which keeps the prefab's own rotation. Scale goes to a child
    /// named "size" on x and y only; for example, iScale 1.5 gives (1.5, 1.5, 1).
    /// </summary>
    public static GameObject Create(int iCreateIndex, Transform ctRoot, static_gimmick_item clElement
        , Vector3 vcPos, Vector3 vcRot, float iScale, uint iHitScore, uint iKillscore, int itLinkIndex = -1)
    {
        if (null == ctRoot || null == clElement)
        {
            return null;
        }

        string clPath = Util.Get_ImgPath(IMG_PATH_TYPE.GIMMIK, clElement.prefab_name);
        GameObject clInstance = Util.SettingGameObject(ctRoot, clPath);
        if (null == clInstance)
        {
            return null;
        }

        // 위치 초기화
        clInstance.transform.localPosition = vcPos;
        if (28 != clElement.gimmick_id)
        {
            clInstance.transform.localEulerAngles = vcRot;
        }

        // Scaling
        Transform ctSizeTransform = clInstance.transform.FindChild("size");
        if (null != ctSizeTransform)
        {
            ctSizeTransform.localScale = new Vector3(iScale, iScale, 1.0f);
        }
        else
        {
            ST.DebugLog.Error("Size transform is not found.");
        }

        // 버퍼에 인스턴스 추가 RemoveBumper 함수에서는 제거가 필요함.
        GimmickController[] pControllers = clInstance.GetComponentsInChildren<GimmickController>(true);
        if (null != pControllers && pControllers.Length > 0)
        {
            // Direction keeps vcRot even for gimmick_id 28, where the rotation is not applied to
            // the transform.
            pControllers[0].Direction = vcRot;
            pControllers[0].Element = clElement;
            pControllers[0].LinkGimmickIndex = itLinkIndex;

            pControllers[0].SetHitScorePoint(iHitScore);
            pControllers[0].SetKillScorePoint(iKillscore);
            pControllers[0].mCreateIndex = iCreateIndex;

            GimmickManager.Add(pControllers[0]);

        }
        else
        {
            JJDebug.LogError("No GimmickController in " + clElement.prefab_name);
        }

        return clInstance;
    }

    //트리거를 가진 기믹(점수,데리꺼져)인경우

    protected override void OnTriggerEnter2D(Collider2D aCollider)
    {
        Ball ball = aCollider.gameObject.GetComponent<Ball>();
        if (null == ball) return;

        AnimatorStateInfo aniInfo;

        if (null == _gimmickData)
            return;

        int ite = _gimmickData.gimmick_id;
        switch (ite)
        {
            case 1:
                aniInfo = mAnimators[0].GetCurrentAnimatorStateInfo(0);
                if (aniInfo.IsName("luminary"))
                {
                    mAnimators[0].SetTrigger("Start");
                }
                InGameManager.Instance.AddGimmickScore(this.mCreateIndex, this.mHitScorePoint, this.transform);
                break;
        }
        return;
    }
}
