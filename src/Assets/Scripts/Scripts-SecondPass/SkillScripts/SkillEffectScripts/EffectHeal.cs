/*
 * Heal effect that heals its target once during initialize, fires the resume callback, and then
 * follows the target's position every frame. It keeps any destroy time already set by the base
 * initialize; otherwise it removes itself after 1 second. It also destroys itself once the
 * target's GameObject becomes inactive.
 */
using UnityEngine;

/// <summary>
/// 이펙트 회복.
/// </summary>
public class EffectHeal : BaseEffect
{
    //============================================================================================================
    // Procedure.
    //============================================================================================================

    protected override void initialize(Element element)
    {   base.initialize(element);

        heal();
        resume();

        if(isUseDestoryTime)
            return;

        remainDestoryTime = 1.0f;
        isUseDestoryTime = true;
    }

    /// <summary>
    /// Both caster types call the resume handler when one is set; other caster types call nothing.
    /// </summary>
    protected void resume()
    {   switch(element.casterUnit.unitType)
        {
        case UnitType.MONSTER:
            if(null != element.eventHandlerResume)
                element.eventHandlerResume();
            break;
        case UnitType.BALL:
            if(null == element.eventHandlerResume)
                return;

            element.eventHandlerResume();
            break;
        }
    }

    /// <summary>
    /// The amount is the skill's attack value at the caster's skill level minus one. With
    /// HEAL_BY_HP_RATE it is instead that level's stat taken as a percent of the caster's Hp and
    /// truncated, so 20 on 350 Hp heals 70.
    /// </summary>
    protected void heal()
    {   int value = element.skillElement.getAttack(element.casterUnit.CurrentAttack, element.casterUnit.skillLevel - 1);
        if(element.skillElement.isSetFlag(SkillProperty.HEAL_BY_HP_RATE))
        {
            float addRate = element.skillElement.getStat(element.casterUnit.skillLevel - 1);
            value = (int)(element.casterUnit.Hp * (addRate / 100.0f));
        }
        element.targetUnit.Heal(value);
    }

    //============================================================================================================
    // Unity event method.
    //============================================================================================================

    protected override void LateUpdate()
    {
        base.LateUpdate();

        // Destruction is requested when the target is inactive, but the position is still copied
        // for this frame.
        if(false == element.targetUnit.gameObject.activeInHierarchy || false == element.targetUnit.gameObject.activeSelf)
            destoryEffect();

        this.transform.position = element.targetUnit.transform.position;
    }
}
