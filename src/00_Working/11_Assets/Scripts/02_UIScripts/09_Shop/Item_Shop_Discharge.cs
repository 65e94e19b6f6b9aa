/*
 * Draws one gacha rate line for a ball: the ball icon, its passive and active skill icons,
 * attribute, rarity frame and icon, leader skill name, a localized label, and the pull rate as a
 * percentage. Create_Item instantiates the prefab, fills it through Set_Data and attaches it to
 * the parent. All three skills are looked up at level 1. Each image path is built by formatting a
 * folder pattern from Util.Get_ImgPath with a resource name.
 */
using UnityEngine;
using UnityEngine.UI;
using STNetwork;

public class Item_Shop_Discharge : BaseItemFrame
{
    /// <summary>
    /// Locale key shown in RewardDetail when no leader skill name can be resolved.
    /// </summary>
    const string LB_NO_SKILL_TITLE = "lb_No Bonus";
    public static Item_Shop_Discharge Create_Item(static_ball_item iBallData,int iRate, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject Obj         = ResourceManager.Instance.Prefab_Create("prefab_ui_item_Discharge", false) as GameObject;
        Item_Shop_Discharge Item_Inven = Obj.GetComponent<Item_Shop_Discharge>(); 
        Item_Inven.Set_Data(iBallData, iRate);

        Util.LinkTransform(parent, Item_Inven.transform);
        Obj.transform.localScale = scale;
        Obj.transform.localPosition = position;

        return Item_Inven;
    }

    [SerializeField]
    Image Reward_Icon;
    [SerializeField]
    Text Rate;
    [SerializeField]
    Text RewardName;
    [SerializeField]
    Text RewardDetail;
    [SerializeField]
    Image Skill_A_Icon;
    [SerializeField]
    Image Skill_B_Icon;
    [SerializeField]
    Image Attribute;
    [SerializeField]
    Image RarityFrame;
    [SerializeField]
    Image RarityIcon;
    [SerializeField]
    Text LeaderSkillLabel;

    /// <summary>
    /// Both arrays are indexed directly by rarity_id. Index 0 is empty and 1 to 5 hold names, so a
    /// rarity outside 0 to 5 throws.
    /// </summary>
    string[] RARITY_FRAME_NAMES = { string.Empty, "FlameCommon", "FlameUnCommon", "FlameRare", "FlameSuperRare", "FlameLegend" };
    string[] RARITY_ICON_NAMES = { string.Empty, "Gacha_CommonIcon", "Gacha_UnCommonIcon", "Gacha_RareIcon", "Gacha_SuperRareIcon", "Gacha_LegendIcon" };
    /// <summary>
    /// Formatted with the elemental id; for example, 3 gives "ui_attribute_3".
    /// </summary>
    string FORMAT_ATTRIBUTE_NAME = "ui_attribute_{0}";
    string LOCALE_LEADER_SKILL_LABEL = "lb_leaderskill_title";

    public void Set_Data(static_ball_item iBallData , int iRate)
    {
        Skill_Info iLeaderInfo = Util.Get_Skill_Info(iBallData.leader_pass_skill_id, 1);
        Skill_Info iPassiveInfo = Util.Get_Skill_Info(iBallData.passive_skill_id, 1);
        Skill_Info iActiveInfo = Util.Get_Skill_Info(iBallData.active_skill_id, 1);


        Reward_Icon.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BALL), iBallData.resource_name));
        // A missing passive or active skill leaves that icon with whatever sprite the prefab
        // already had.
        if(null != iPassiveInfo)
        {
            Skill_A_Icon.sprite = Util.LoadTextureToSprite(iPassiveInfo.Skill_Thumbnail);
        }
        if (null != iActiveInfo)
        {
            Skill_B_Icon.sprite = Util.LoadTextureToSprite(iActiveInfo.Skill_Thumbnail);
        }
        
        Attribute.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE), string.Format(FORMAT_ATTRIBUTE_NAME, iBallData.elemental_id)));
        RarityFrame.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE), RARITY_FRAME_NAMES[iBallData.rarity_id]));
        RarityIcon.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), RARITY_ICON_NAMES[iBallData.rarity_id]));



        // iRate is divided by 1000, and one is added first when its last digit is 5 or more. For
        // example, 12345 becomes 12346, giving 12.346, while 12344 gives 12.344; the "%" is
        // appended below.
        float RateToString = (iRate % 10 >= 5) ? (float)(iRate + 1) / 1000 : (float)iRate / 1000; 
        Rate.text = RateToString.ToString() + "%";
        RewardName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, iBallData.ball_id);
        RewardDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.leader_skill_name_locale, iBallData.ball_id);
        // A leader skill that does not resolve, or that resolves with an empty name, shows the
        // no-bonus text instead.
        if (null == iLeaderInfo)
        {
            RewardDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
        }
        else 
        {
            RewardDetail.text = iLeaderInfo.Skill_Name;
            if (RewardDetail.text == string.Empty)
            {
                RewardDetail.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_NO_SKILL_TITLE);
            }
        }


        // The label above the leader skill name always comes from the leader skill title key.
        LeaderSkillLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LEADER_SKILL_LABEL);
    }
}
