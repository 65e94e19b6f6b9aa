/*
 * Popup that shows a stage's three score targets, its mission rewards in cleared or greyed states,
 * and the stored high score. The three-argument Open reads the stage from the stage master table,
 * each mission from the achievement table and each mission's text from the locale data. It then
 * fills the fixed three-slot lists. Confirming, or pressing the device back button while the popup
 * is enabled, invokes the callback with a null value and closes the popup by its id.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class StageMissionPopUp : BasePopUpFrame {
    #region member
    [SerializeField]
    private List<Text> Mission_Titles;  // 0 ~ 2

    [SerializeField]
    private List<Image> Mission_Rewards;  // 0 ~ 2

    [SerializeField]
    private List<GameObject> ClearStars;  // 0 ~ 2

    [SerializeField]
    private List<Image> ClearIcon;  // 0 ~ 2

    [SerializeField]
    private ST_ImageString ScoreString;
    #endregion

    #region public method
    /// <summary>
    /// Returns right after the base open when the stage is not in the table, leaving the widgets as
    /// they were. Mission slot i takes mission_ids[i], so the lists need at least as many entries
    /// as the stage has missions.
    /// </summary>
    public void Open(int popUpId, int stageId, Action<int, object> onselectEvent) {
        JJDebug.Log("Stage Mission : " + stageId);
        base.Open(popUpId, onselectEvent);

        var data = DataTableManager.Instance.stage_master_DataTable.GetData(stageId);
        if(null == data) {
            return;
        }

        List<int> mission_ids = data.stage_mission;

        // Targets are formatted with thousands separators, e.g. 12000 becomes 12,000.
        Mission_Titles[0].text = DataTableManager.Instance.stage_master_DataTable.GetData(stageId).score_target_low.ToString("#,0");
        Mission_Titles[1].text = DataTableManager.Instance.stage_master_DataTable.GetData(stageId).score_target_mid.ToString("#,0");
        Mission_Titles[2].text = DataTableManager.Instance.stage_master_DataTable.GetData(stageId).score_target_high.ToString("#,0");

        //데이터 테이블에서 미션정보 뽑아오기
        for(int i = 0; i < mission_ids.Count; ++i) {
            var mission_data = DataTableManager.Instance.achivement_master_DataTable.GetData(mission_ids[i]);
            if(null == mission_data) {
                continue;
            }

            //gem => mission_data.achievement_list_id 
            string description = LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.achivement_locale, mission_data.achievement_list_id);
            // The locale text is used as a format string only when the mission has a value; a
            // value of 0 leaves it unformatted.
            if(0 != mission_data.achievement_value) {
                description = string.Format(description, mission_data.achievement_value);
            }

            // The reward thumbnail comes from the first cost entry only.
            string imagepath = Util.TypeIdCountToThumbnail(new TypeIdCount(mission_data.cost_type_list[0], mission_data.cost_id_list[0], mission_data.cost_amount_list[0]));

            Mission_Rewards[i].sprite = Util.LoadTextureToSprite(imagepath);

            //임무 다 깬거 체크
            for (int k = 0; k < 3; ++k)
            {
                // The star pass covers all three slots by clear count, e.g. with 2 cleared, slots
                // 0 and 1 are shown and slot 2's reward is greyed. It runs once per mission with
                // the same outcome each time.
                if(k < Util.GetClearMissionCount(stageId)) 
                {

                    ClearStars[k].SetActive(true);
                    ClearIcon[k].enabled = true;
                }
                else
                {
                    ClearStars[k].SetActive(false);
                    ClearIcon[k].enabled = false;
                    Mission_Rewards[k].color = Color.gray;
                }
            }
        }

        //스코어 갱신
        UInt64 highscore = 0;
        // Stages with no clear record show 0.
        if (UserDataManager.stage_clearinfo.ContainsKey(stageId))
            highscore = UserDataManager.stage_clearinfo[stageId].high_score;

        // The score is padded to seven digits, e.g. 4321 shows as 0004321.
        ScoreString.SetString(string.Format("{0:D7}", highscore));
    }
        #endregion

    public void OnClickConfirmButton()
    {
        // Confirm passes null as the value and then closes the popup itself.
        Util.Invoke(_onSelectEvent, PopupId, null);
        UIManager.Instance.ClosePopUp(PopupId);
    }

    #region unity method
    protected override void OnEnable()
    {
        base.OnEnable();
        // The back button maps to confirm only while the popup is active.
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    /// <summary>
    /// Plays the creation sound on top of the base open.
    /// </summary>
    public override void Open(int popupId, Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    #endregion
}
