/*
 * Counts hits on a barrier gimmick. The hit budget comes from the skill's sub-stat at the caster's
 * level. onHitTarget spends one hit and plays "hit", and 0.3 seconds later updateState returns to
 * "idle" or starts death, which arms the base lifetime timer for 0.6 seconds.
 */
using UnityEngine;

public class EffectGimmickBarrier : EffectGimmick
{
    #region private property
    private int remainHitCouint         = 0;
    private float remainStateUpdateTime  = 0.0f;
    private bool useStateUpdateTime      = false;
    #endregion
    #region Initialize
    protected override void initialize(BaseEffect.Element element)
    {
        base             .initialize(element);
        // Truncated to int; a sub-stat of 3.0 lets the third hit start death.
        remainHitCouint  = (int)this.element.skillElement.getSubStat(this.element.casterUnit.level);
    }
    #endregion

    #region Late Update
    protected override void LateUpdate()
    {
        base.LateUpdate();
        updateState();
    }
    
    protected void updateState()
    {
        if(false == useStateUpdateTime) { return; }
        remainStateUpdateTime -= TimeManager.deltaTime;
        if(0.0f < remainStateUpdateTime) { return; }
        useStateUpdateTime = false;

        if(0 < remainHitCouint)     { playAnimation("idle"); }
        else                        { playDeath(); }
    }
    
    protected void playDeath()
    {
        // Does nothing while a lifetime timer is already running, whether the skill data or an
        // earlier call armed it.
        if(true == isUseDestoryTime) { return; }
        playAnimation("death");
        remainDestoryTime        = 0.6f;
        isUseDestoryTime         = true;
    }
    #endregion
    
    #region Public Method
    public bool onHitTarget()
    {
        bool result     = false;
        remainHitCouint -= 1;
        playAnimation("hit");
        
        useStateUpdateTime      = true;
        remainStateUpdateTime    = 0.3f;
        
        // Only an exact zero starts death here; a budget that starts at 0 becomes -1 and dies
        // through updateState 0.3 seconds later.
        if(0 == remainHitCouint)
        {
            playDeath();
        }

        result = true;
        return result;
    }
    #endregion
}
