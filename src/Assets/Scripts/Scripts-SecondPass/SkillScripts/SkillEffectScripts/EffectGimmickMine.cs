/*
 * Mine effect that ends either after 10 seconds of TimeManager time or when a suitable unit
 * touches it. Either way it plays the "death" animation, clears enableTriger and is scheduled for
 * destruction 1.3 seconds later. A suitable touch is first forwarded to the skill's collide
 * handler.
 */
using UnityEngine;

// 기믹 지뢰
public class EffectGimmickMine : EffectGimmick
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

        // Cleared first so that the timed death runs only once.
        useDeathUpdateTime      = false;

        playDeath();    
    }

    protected void playDeath()
    {   playAnimation("death");

        remainDestoryTime       = 1.3f;
        isUseDestoryTime        = true;
        enableTriger            = false;
    }

	protected override void onCollideObject(Collider2D collideObject)
	{	BaseUnit unit = collideObject.GetComponent<BaseUnit>();
		if(null == unit)
			unit = collideObject.GetComponentInParent<BaseUnit>();

		if(!isSuitableTarget(unit))
			return;

        if(null != element.eventHandlerCollide)
            element.eventHandlerCollide(collideObject);

        switch(element.skillElement.type_detail)
        {
        // Only GIMMICK_MINE effects die on contact.
        case SkillDetailType.GIMMICK_MINE:
            playDeath();
            break;
        }
	}
}
