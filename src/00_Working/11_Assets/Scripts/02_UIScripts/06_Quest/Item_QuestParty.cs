/*
 * Fills the quest party panel's leader and helper bonus texts. Each method first sets a localized
 * title, and uses an English fallback when the locale lookup returns an empty string. It then
 * resolves the leader passive skill and shows its name, or the localized "no bonus" string when no
 * skill resolves or its name is empty. The leader comes from the player's monster data by uid, and
 * the helper comes from the ball master table by ball id.
 */
using UnityEngine;
using UnityEngine.UI;
using STNetwork;

public class Item_QuestParty : MonoBehaviour {

    const string LB_LEADER_SKILL_TITLE = "lb_leaderskill_title";
    const string LB_SUPPORT_SKILL_TITLE = "lb_friendskill_title";
    const string LB_NO_SKILL_TITLE = "lb_No_Bonus";

    [SerializeField]
    UnityEngine.UI.Text LeaderSkill;
    [SerializeField]
    UnityEngine.UI.Text LeaderSkillDetail;
    [SerializeField]
    UnityEngine.UI.Text HelperName;
    [SerializeField]
    UnityEngine.UI.Text HelperSkill;
    [SerializeField]
    UnityEngine.UI.Text HelpweSkillDetail;

    public void SetLeaderSkill(ulong iMonsterId)
    {
        string TempStr = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_LEADER_SKILL_TITLE);
        // An empty locale result shows "Leader Bonus" instead.
        LeaderSkill.text = TempStr == string.Empty ? "Leader Bonus" : TempStr;

        int SkillId = 0; int SkillLv = 0;
        // A uid that is a multiple of 10000 marks an empty leader slot, and the detail text is
        // then left as it was. For example, 20000 is skipped and 20003 is looked up.
        if( iMonsterId % 10000  != 0 )
        {          
            MonsterInfo monsterInfo = UserDataManager.MonsterInfos.GetData(iMonsterId);        
            // When the monster is missing, SkillId and SkillLv stay 0 and are still passed to
            // Get_Skill_Info.
            if (monsterInfo != null)
            {
                SkillId = monsterInfo.Ball_Data.leader_pass_skill_id;
                SkillLv = monsterInfo.skill_level.Value;
            }        
            Skill_Info skill = Util.Get_Skill_Info(SkillId, SkillLv);
            if (skill == null)
            {
                LeaderSkillDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
                return;
            }

            LeaderSkillDetail.text = skill.Skill_Name;
            if (LeaderSkillDetail.text == string.Empty)
            {
                LeaderSkillDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
            }
        }
    }

    public void SetHelperSkill( RBallInfo iFriendBall )
    {
        // The skill id comes from the static table row for the ball, while the level comes from
        // the friend's own ball data. iFriendBall must be non-null.
        static_ball_item tempstaticball = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(iFriendBall.ball_id);
        string TempStr = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_SUPPORT_SKILL_TITLE);
        HelperSkill.text = TempStr == string.Empty ? "Friend Bonus" : TempStr;

        // When the table has no row, only the title is set and the detail text is left unchanged.
        if ( tempstaticball != null)
        {
            //친구볼은 리더패시브 
            int SkillId = tempstaticball.leader_pass_skill_id;
            Skill_Info skill = Util.Get_Skill_Info(SkillId, iFriendBall.skill_level);
            
            if (skill == null)
            {
                HelpweSkillDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
                return;
            }

            HelpweSkillDetail.text = skill.Skill_Name;
            if (HelpweSkillDetail.text == string.Empty)
            {
                HelpweSkillDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
            }
        }
    }
}
