/*
 * Gimmick skill whose barrier variant targets only its own caster; every other gimmick type fills
 * its targets as the base skill does.
 */
using UnityEngine;

/// <summary>
/// 스킬 기믹.
/// </summary>
public class SkillGimmick : BaseSkill
{
    //============================================================================================================
    // Initialize method.
    //============================================================================================================

    /// <summary>
    /// 초기화.
    /// </summary>
    protected override void initialize_Target_List()
    {   switch(element.skillElement.type_detail)
        {
        case SkillDetailType.GIMMICK_BARRIER:
            // The caster becomes the only target, so getTargetUnit returns it for barrier effects
            // while it is alive.
            listTarget.Add(element.casterUnit);
            break;

        default:
            base.initialize_Target_List();
            break;
        }
    }
}
