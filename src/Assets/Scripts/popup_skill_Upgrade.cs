/*
 * Shows the result of a skill level-up. Open requires exactly five params: [0] a thumbnail path,
 * [1] a skill element id, [2] the new level, [3] a MonsterInfo and [4] an attack value. It shows
 * the old and new level and reads both effect percentages from the monster ball's active-skill
 * stat list. It then sets a localized success text and moves the popup to the last sibling.
 */
using UnityEngine;
using System.Collections.Generic;
using ST.UI;
using ST.Util;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class popup_skill_Upgrade : BasePopUpFrame
{
    private const int PARAM_COUNT = 5;
    private const string LB_UPGRADE_SUCCESS = "lb_Success";

    [SerializeField]
    private Text Lb_Title;
    [SerializeField]
    private Text Lb_Desc;  

    [SerializeField]
    private Image img_Skill_Thumbnail;

    [SerializeField]
    private Image img_Skill_Thumbnail_After;

    [SerializeField]
    private Text _BeforeLevel;

    [SerializeField]
    private Text _AfterLevel;

    [SerializeField]
    private Text _BeforeEffect;

    [SerializeField]
    private Text _AfterEffect;


    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(this.PopupId);
    }

	void OnEnable ()
	{
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}

	void OnDisable ()
	{
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}

	public override void Open (int popupId, object[] param, System.Action<int, object> onselectEvent)
    {
        // Any other count fails an assert and returns before base.Open, so the popup is not
        // opened.
        if (param.Length != PARAM_COUNT)
        {
            Debug.Assert(false);
            return;
        }

		base.Open(popupId, param, onselectEvent);

        int maxSkillLevel = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_BALL)["max_skill_level"]);

        int toBefore = (int)param[1];
        int toAfter = (int)param[2];
        MonsterInfo monster_info = (MonsterInfo)param[3];
        int ATK = (int)param[4];

        // skill_stat is zero-based, so level n is read at index n-1. Example: toAfter 3 shows Lv.2
        // from index 1 and Lv.3 from index 2; toAfter must therefore be at least 2 and at most the
        // stat list's count.
        int beforeSkillLevelIndex = toAfter - 2;
        int afterSkillLevelIndex = toAfter - 1;
       
        static_ball_item ball_item = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(monster_info.Ball_Data.ball_id);
        // The stats come from the ball's active_skill_id, not from the id passed in param[1].
        var skill_Data = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(ball_item.active_skill_id);

        List<float> skill_Info = skill_Data.skill_stat;

        //버튼 세팅		
        this.img_Skill_Thumbnail.sprite = Util.LoadTextureToSprite(param[0].ToString());
        // Both thumbnails use the same sprite loaded from param[0].
        this.img_Skill_Thumbnail_After.sprite = Util.LoadTextureToSprite(param[0].ToString());

        _BeforeLevel.text = "Lv." + (toAfter - 1).ToString();
        _AfterLevel.text = "Lv." + toAfter.ToString();


        _BeforeEffect.text = skill_Info[beforeSkillLevelIndex].ToString() + "%";
        _AfterEffect.text = skill_Info[afterSkillLevelIndex].ToString() + "%";
        
        static_skill_element_item item = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(toBefore);
        // A null lookup for param[1] skips this block.
        if (item != null)
        {
            int newlv = toAfter;

            int beforelv = newlv - 1;
            float before_value = item.getAttack(ATK, newlv - 1);
            float before_sub_value = item.getSubStat(newlv - 1);

            float after_value = item.getAttack(ATK, beforelv - 1);
            float after_sub_value = item.getSubStat(beforelv - 1);

            string be_desc = item.getUpgradeDesc(before_value, before_sub_value);
            string af_desc = item.getUpgradeDesc(after_value, after_sub_value);
        }

        //설명부 세팅		
        this.Lb_Desc.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_UPGRADE_SUCCESS);
        // Moving the popup to the last sibling makes it draw above the other children of its
        // parent.
        this.transform.SetAsLastSibling();
    }
}
