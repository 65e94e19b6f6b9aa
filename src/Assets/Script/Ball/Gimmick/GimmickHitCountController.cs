/*
 * A breakable gimmick that counts ball hits down from type_value. It plays a crack animation on
 * each hit and a destroy animation when the count reaches zero, then deactivates the gimmick
 * object 0.2 s later. Clips are looked up by the suffix after their last underscore, so the first
 * animator's clips need names ending in Idle, Destroy, Hit or Crack for the lookups to succeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GimmickHitCountController : GimmickController {

    private int _remainCount;

    /// <summary>
    /// Keeps the mission count and break score from being added again by hits that land during the
    /// 0.2 s before deactivation.
    /// </summary>
    private bool _destroying;

    private Dictionary<string, string> mAnimationName;

    public override void Initialize(GameObject gimmickObj, static_gimmick_item tableItem)
    {
        base.Initialize(gimmickObj, tableItem);

        _remainCount = _gimmickData.type_value;
        _destroying = false;

        initComponent();
    }

    /// <summary>
    /// Rebuilds the clip-name map on every enable so the idle clip can be replayed. The block is
    /// skipped while mAnimators is still null.
    /// </summary>
    void OnEnable()
    {
        gameObject.SetActive(true);
        _destroying = false;
        
        if (mAnimators != null)
        {
            OnEnabled();
            initComponent();
            mAnimators[0].Play(mAnimationName["idle"]);
        }
    }

    /// <summary>
    /// Example: a clip named "Block_Crack" has the suffix "Crack", so "crack" maps to
    /// "Block_Crack". A name with no underscore uses the whole name, because LastIndexOf returns
    /// -1. Two clips with the same suffix make Dictionary.Add throw.
    /// </summary>
    private void initComponent()
    {
        mAnimationName = new Dictionary<string, string>();

        if (mAnimators.Length > 0)
        {
            int findSize;
            string aniName, aniType;
            for (int i = 0; i < mAnimators[0].runtimeAnimatorController.animationClips.Length; i++)
            {
                aniName = mAnimators[0].runtimeAnimatorController.animationClips[i].name;
                findSize = aniName.LastIndexOf("_");
                aniType = aniName.Substring(findSize + 1);

                if (string.Compare(aniType, "Idle", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    mAnimationName.Add("idle", aniName);
                }
                else if (string.Compare(aniType, "Destroy", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    mAnimationName.Add("destroy", aniName);
                }
                else if (string.Compare(aniType, "Hit", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    mAnimationName.Add("hit", aniName);
                }
                else if (string.Compare(aniType, "Crack", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    mAnimationName.Add("crack", aniName);
                }
            }
        }
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);

        // The count keeps dropping on later hits. Example: with type_value 3, the third hit breaks
        // the gimmick, and _destroying stops a fourth hit from breaking it again.
        _remainCount--;

        mAnimators[0].Play(mAnimationName["crack"]);

        if (_remainCount <= 0 && null != _gimmickObj && !_destroying)
        {
            _destroying = true;
            InGameManager.Instance.SetStageMissionValue(StageMissionType.DestroyGimmick, 1);

            // P - 19425 [QA]튜토리얼 파괴 블럭 파괴후 사라지는 부분 이펙트 없이 사라짐.
            mAnimators[0].Play(mAnimationName["destroy"]);

            InGameManager.Instance.AddBreakGimmickScore(this.mCreateIndex, this.mKillScorePoint, this.transform);
            StartCoroutine(destroyObject());
        }
    }

    /// <summary>
    /// Deactivates rather than destroys, so the object can be re-enabled later and OnEnable resets
    /// it.
    /// </summary>
    IEnumerator destroyObject()
    {
        yield return new WaitForSeconds(0.2f);

        _gimmickObj.SetActive(false);
    }
}
