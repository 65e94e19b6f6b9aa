/*
 * Adds an Animator lookup and a resume callback to BaseEffect. initialize runs the whole base
 * setup first, then builds a table that maps the last underscore-separated part of each clip name
 * to that clip's name hash. It then calls the resume handler for ball and monster casters, and
 * subclasses play states by short key through playAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectGimmick : BaseEffect
{
    #region Field
    protected Animator animator;
    protected Dictionary<string, int> dictionaryAnimatorHash = new Dictionary<string, int>();
    #endregion

    #region Initialize
    protected override void initialize(BaseEffect.Element element)
    {
        base.initialize(element);
        initialize_Animator();
        resume();
    }

    protected virtual void initialize_Animator()
    {
        // Expects an Animator with a controller on this object. A clip named "barrier_hit" is
        // stored under "hit"; when two clips end in the same part, the first one listed keeps the
        // key.
        animator                    = this.transform.GetComponent<Animator>();
        foreach(AnimationClip animationClip in animator.runtimeAnimatorController.animationClips)
        {
            string animationKey     = animationClip.name;
            string[] keyArray       = animationKey.Split('_');
            int value               = Animator.StringToHash(animationKey);
            if(0 == keyArray.Length)                                { continue; }
            if(dictionaryAnimatorHash.ContainsKey(keyArray[keyArray.Length - 1])) { continue; }

            dictionaryAnimatorHash.Add(keyArray[keyArray.Length - 1], value);
        }
    }
    #endregion

    #region Process
    protected void resume()
    {
        switch(element.casterUnit.unitType)
        {
            case UnitType.MONSTER:
                if(null == element.eventHandlerResume) { break; }
                element.eventHandlerResume();
                break;

            case UnitType.BALL:
                if(null == element.eventHandlerResume) { return; }
                element.eventHandlerResume();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Returns false for an unknown key. Animator.Play treats the hash as a state name hash, so
    /// state names must match clip names.
    /// </summary>
    protected bool playAnimation(string animationKey)
    {
        bool result         = false;
        if(false == dictionaryAnimatorHash.ContainsKey(animationKey)) { return result; }
        int animatorHashValue   = dictionaryAnimatorHash[animationKey];
        animator.Play(animatorHashValue);
        result = true;
        return result;
    }
}
