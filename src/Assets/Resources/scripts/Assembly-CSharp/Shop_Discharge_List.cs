/*
 * Shows a gacha's drop-rate popup. Open takes a gacha id from param[0], and Create_List builds one
 * row per ball across the gacha's five rarity tiers. Each tier's group id and chance come from the
 * get_gacha row, and the member weights come from Shop_DisChargeData. Rows are created from the
 * top tier down, then the legend chance label is filled in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class Shop_Discharge_List : BasePopUpFrame
{
    private const string LOCALE_DISCHARGE_RATE_LABEL = "lb_DischargeRate";
    private const string LOCALE_DISCHARGE_COMMENTS_LABEL = "lb_DischargeComments";

    [SerializeField]
    private Transform list_parent;

    [SerializeField]
    private Text SupperRare_Rate;

    [SerializeField]
    private Text DischargeComments;

    private int Select_GachaID;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    #region Create_Slot

    
    /// <summary>
    /// For every group row whose gacha_id equals a tier's group id, oTempDic maps the ball to
    /// {tier, tier chance × row weight}, and Totalrateary adds up that tier's weights. Example: a
    /// tier chance of 200 with weights 50, 50 and 100 gives a total of 200, so the 100-weight ball
    /// shows 200 × 100 / 200 = 100. Integer division drops any fraction.
    /// </summary>
    public void Create_List(int iGachaId)
    {
        Dictionary<int, int[]> oTempDic = new Dictionary<int, int[]>();

        static_gacha_item backInfo = Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(iGachaId);
        // Indexed by tier, in the same order used for the group ids and chances below.
        int[] Totalrateary=new int[5];
        int[] sGachaIDList = new int[5];
        sGachaIDList[0] = backInfo.common_gid;
        sGachaIDList[1] = backInfo.uncommon_gid;
        sGachaIDList[2] = backInfo.rare_gid;
        sGachaIDList[3] = backInfo.legend_gid;
        sGachaIDList[4] = backInfo.ultimate_gid;
        int[] arrGachaChance = new int[5];
        arrGachaChance[0] = backInfo.common;
        arrGachaChance[1] = backInfo.uncommon;
        arrGachaChance[2] = backInfo.rare;
        arrGachaChance[3] = backInfo.legend;
        arrGachaChance[4] = backInfo.ultimate_legend;

        List<static_gacha_group_item> backData=Shop_DisChargeData.GetGroupData();

        for (int i=0;i<backData.Count;i++)
        {
            int[] rateAry = new int[2];
            if (backData[i].gacha_id == sGachaIDList[0])
            {
                rateAry[0]= 0;
                rateAry[1] = arrGachaChance[0] * backData[i].rate;
                // Dictionary.Add throws if a content id is added twice, so each ball may appear
                // only once across the matched groups.
                oTempDic.Add(backData[i].content_id, rateAry);
                Totalrateary[0] += backData[i].rate;
            }
            if (backData[i].gacha_id == sGachaIDList[1])
            {
                rateAry[0] = 1;
                rateAry[1] = arrGachaChance[1] * backData[i].rate;
                oTempDic.Add(backData[i].content_id, rateAry);
                Totalrateary[1] += backData[i].rate;
            }
            if (backData[i].gacha_id == sGachaIDList[2])
            {
                rateAry[0] = 2;
                rateAry[1] = arrGachaChance[2] * backData[i].rate;
                oTempDic.Add(backData[i].content_id, rateAry);
                Totalrateary[2] += backData[i].rate;
            }
            if (backData[i].gacha_id == sGachaIDList[3])
            {
                rateAry[0] = 3;
                rateAry[1] = arrGachaChance[3] * backData[i].rate;
                oTempDic.Add(backData[i].content_id, rateAry);
                Totalrateary[3] += backData[i].rate;
            }
            if (backData[i].gacha_id == sGachaIDList[4])
            {
                rateAry[0] = 4;
                rateAry[1] = arrGachaChance[4] * backData[i].rate;
                oTempDic.Add(backData[i].content_id, rateAry);
                Totalrateary[4] += backData[i].rate;
            }
        }
        // Going from tier 4 down lists the highest tier first. Within a tier, rows follow the
        // dictionary's enumeration order.
        for (int i=4;i>=0;i--)
        {
            foreach (int key in oTempDic.Keys)
            {
                //제대로된 단계가 아니면 패스
                if (oTempDic[key][0] != i)
                    continue;

                static_ball_item backBallInfo = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(key);
                int Rate = oTempDic[key][1] / Totalrateary[i];
                Item_Shop_Discharge cur_item = null;

                cur_item = Item_Shop_Discharge.Create_Item(backBallInfo, Rate, list_parent, Vector3.zero, Vector3.one);
            }
        }
        string supperRare = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_DISCHARGE_RATE_LABEL);
        // Example: legend 50 gives 0.05, which is inserted at {0} of the label.
        float legendrate = ((float)backInfo.legend * 0.001f);

        // Falls back to a built-in format when the locale table has no text for the key.
        if (supperRare == string.Empty) supperRare = "SUPPER RARE {0}%";
        
        SupperRare_Rate.text = string.Format(supperRare, legendrate);
    }

    public override void Open(int popupId, object[] param, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        this.Create_List((int)param[0]);
    }

    #endregion Create_Slot

    public void OnClickBackButton()
	{	   
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);

        // Reports false to the opener through _onSelectEvent with this popup's id.
        Util.Invoke(_onSelectEvent, PopupId, false);
	} 
}
