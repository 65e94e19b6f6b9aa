/*
 * Wall effect that counts down 10 seconds of TimeManager time, then plays its "death" animation
 * once, clears enableTriger and is scheduled for destruction 1.5 seconds later.
 */
using UnityEngine;

// 기믹 벽.
public class EffectGimmickWall : EffectGimmick
{   private bool useDeathUpdateTime;
    private float remainDeathUpdateTime = 10.0f;

    protected override void initialize(Element element)
    {   base.initialize(element);

        useDeathUpdateTime = true;
    }

    protected override void LateUpdate()
    {   base.LateUpdate();

        updateState();
    }

    protected void updateState()
    {   if(!useDeathUpdateTime)
            return;

        remainDeathUpdateTime -= TimeManager.deltaTime;
        if(0.0f < remainDeathUpdateTime)
            return;

        // Cleared first so that playDeath runs only once.
        useDeathUpdateTime      = false;

        playDeath();    
    }

    protected void playDeath()
    {   playAnimation("death");

        remainDestoryTime       = 1.5f;
        isUseDestoryTime        = true;
        enableTriger            = false;
    }
}
