/*
 * One zone row in the single-quest list that can expand to show its stage rows. Set binds the
 * zone, computes the cleared-mission count and clear icon, and discards stage rows from earlier
 * use. ShowStages creates the stage rows lazily on first expand and recomputes the row height,
 * which the scroll view reads through GetItemHeightWithSubItems. Selecting a stage builds a
 * single-quest info and moves to the helper state. The difficulty button forwards to the
 * SingleQuest screen to cycle this zone's difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class ZoneListItem : BaseListItem {
    #region member
    [SerializeField]
    private Text _clearCountLabel;

    [SerializeField]
    private Text _zoneIdLabel;

    [SerializeField]
    private Text _zoneNameLabel;

    [SerializeField]
    private Transform _substage;

    [SerializeField]
    private Image _zonethumbnail;

    [SerializeField]
    public GameObject _difficultIcon;


    [SerializeField]
    public Image _ClearIcon;

    private int _zoneId;
    private int _difficulty;
    private System.Action<int> _onStartStage;

    private bool _isShowStages;
    /// <summary>
    /// Own height plus the heights of the shown stage rows; set from the RectTransform in Awake and
    /// on every ShowStages call.
    /// </summary>
    private float _heightWithSubItems;
    private List<StageListItem> _stageListItems = new List<StageListItem>();

    /// <summary>
    /// Set by SingleQuest.SetEnableZoneList; while it is false, taps on the row do nothing.
    /// </summary>
    private bool mIsEnable = true;
    #endregion

    public event System.Action<int> OnToggleItem;

    public void SetEnable(bool iIs)
    {
        this.mIsEnable = iIs;
    }

    public int GetZoneId()
    {
        return this._zoneId;
    }

    /// <summary>
    /// The index is 1-based: 1 returns the first stage row.
    /// </summary>
    public StageListItem GetStageListItem(int iItemIndex)
    {
        return this._stageListItems[iItemIndex - 1];
    }

    //method
    public override float GetItemHeightWithSubItems() {
        return _heightWithSubItems;
    }

    /// <summary>
    /// Creates stage rows only on the first expand, when none exist, then recomputes the height.
    /// Collapsed, the height is the row's own height; expanded, each stage row's height is added.
    /// </summary>
    public void ShowStages(bool isShow) {
        _isShowStages = isShow;

        if (_isShowStages && _stageListItems.Count == 0) {
            CreateStages();
        }

        _heightWithSubItems = RectTransform.sizeDelta.y;

        //each ZoneItem
        foreach (StageListItem item in _stageListItems) {
            // The container is toggled inside the loop, so with no stage rows it keeps its current
            // active state.
            _substage.gameObject.SetActive(_isShowStages);

            if (_isShowStages) {
                _heightWithSubItems += item.GetItemHeightWithSubItems();
            }
        }
    }
    
    /// <summary>
    /// Lays stage rows out downward, starting from -height/1.5. It stops at the first stage that
    /// fails Check_Last_Stage_Clear, so later stages stay hidden. Rows whose prefab or component is
    /// missing are skipped.
    /// </summary>
    private void CreateStages() {
        //stagedata가져오기, 조건검색
        Dictionary<int, static_stage_item> data_table = DataTableManager.Instance.stage_master_DataTable.GetStages(_zoneId, _difficulty);

        if (null == data_table) {
            return;
        }       

        float y = -GetItemHeightWithSubItems() / 1.5f;

        int count = 0;

        //stage_data의 각 항목
        foreach (KeyValuePair<int, static_stage_item> stage_data in data_table) {
            //stage Clear condition
            //stage 클리어했는지 체크
            if (!UserDataManager.Instance.Check_Last_Stage_Clear(stage_data.Value.stage_id, stage_data.Value.difficulty_id))
            {
                break;
            }

            if (null == stage_data.Value || stage_data.Value.stage_type != 0) {
                continue;
            }

            #region 각 스테이지 생성
            GameObject obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_StageList", false) as GameObject;
            if (null == obj) {
                continue;
            }

            StageListItem stage_prefab = obj.GetComponent<StageListItem>();
            if (null == stage_prefab) {
                continue;
            }

            //각 스테이지 위치값 조정           
            float height = (stage_prefab.GetItemHeightWithSubItems() / 1.5f); 
            // Half the step is taken before placing a row and half after, so rows sit one full
            // stage height apart: a stage 150 high gives height 100 and moves y by 75 twice.
            y -= height * 0.75f; //스테이지간 간격 조절
            stage_prefab.RectTransform.localPosition = new Vector3(stage_prefab.RectTransform.localPosition.x,
                                                                   y,
                                                                   stage_prefab.RectTransform.localPosition.z);
            
            //각 스테이지를 테그로 묶기
            Util.LinkTransform(_substage, stage_prefab.RectTransform);

            
            _stageListItems.Add(stage_prefab);

            //값 설정하기
            int clearCount = Util.GetClearMissionCount(stage_data.Value.stage_id);
            ulong highscore = Util.GetStageHighScore(stage_data.Value.stage_id);
            // The boss mark goes to a row only when count equals the table size minus 1, e.g. the
            // fifth created row of a five-stage table.
            stage_prefab.Set(stage_data.Value.stage_id, 
                             clearCount,
                             stage_data.Value.stage_mission.Count,
                             stage_data.Value.use_stamina, 
                             highscore,
                             (count == (data_table.Count - 1)), //보스인지?
                             OnSelectStage);

            y -= height * 0.75f;

            count++;

            #endregion
        // Re-enables the row after each created stage.
        mIsEnable = true;
        }
    }

    /// <summary>
    /// Sets the global quest type to Single even during the tutorial; in that case the tutorial is
    /// notified and the helper state is not opened.
    /// </summary>
    private void OnSelectStage(int stageId)
    {
        JJDebug.Log("Select Stage : " + stageId);

        UiQuestInfo info = new UiQuestInfo(QuestType.Single);

        InGameDataManager.Instance.QuestType = QuestType.Single;

        info.Type = QuestType.Single;
        info.StageId = stageId;
        info.zoneid = _zoneId;

        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        //로컬에서 튜토리얼이 안되었으면 스테이지 튜토리얼
        if(false == UserDataManager.Instance.IsTutorialDone())
        {
            TutorialManager.Instance.FeedbackFromMenu();
            return;
        }

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, info);
    }

    private void OnConfirmZoneMissionPopUp(int popUpId, object value) {
        UIManager.Instance.ClosePopUp(popUpId);
    }

    public void OnClickDifficultButton()
    {
        // The SingleQuest screen is found by the name of its instantiated object; without it, the
        // tap does nothing.
        GameObject sq = GameObject.Find("prefab_ui_singlequest(Clone)");

        if (null == sq) {
            return;
        }

        //난이도 선택
        sq.GetComponent<SingleQuest>().OnClickLevelforZone(_zoneId);
    }

    #region button
    /// <summary>
    /// Raises OnToggleItem with this zone's id, which SingleQuest uses to expand or collapse the
    /// row.
    /// </summary>
    public void OnClickZoneItem() {

        if (!mIsEnable)
        {
            return;
        }
        JJDebug.Log("Click Zone : " + _zoneId);
        Util.Invoke(OnToggleItem, _zoneId);
    }

    /// <summary>
    /// Ignored while the tutorial is booted; the popup is opened with fixed arguments.
    /// </summary>
    public void OnClickZoneDetailButton() {
        //로컬에서 튜토리얼 안끝났으면
        if (TutorialManager.Instance.IsBoot())
        {
            return;
        }

        JJDebug.Log("Click Zone Detail : " + _zoneId);
        UIManager.Instance.OpenZoneMissionPopUp(1, 2, OnConfirmZoneMissionPopUp);
    }
    #endregion

    #region set
    /// <summary>
    /// Stage rows from an earlier Set are destroyed and cleared, so the next expand rebuilds them
    /// for the new zone and difficulty. When the id label exists, SetZoneName at the end overwrites
    /// the zone name label written here.
    /// </summary>
    public void Set(int zoneId, int difficultyId, System.Action<int> onStartStage) {

        _zoneId = zoneId;
        _difficulty = difficultyId;
        _isShowStages = false;
        UpdateClearMissionCount(difficultyId);

        _zoneNameLabel.text = LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.zone_master_locale, zoneId);
        _onStartStage = onStartStage;

        string zone_code = DataTableManager.Instance.zone_table_DataTable.GetData(_zoneId).zone;
        // The zone code from the zone table fills the image path pattern.
        _zonethumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ZONE), zone_code));

        for (int i = 0; i < _stageListItems.Count; ++i) {
            GameObject.DestroyObject(_stageListItems[i].gameObject);
        }

        _stageListItems.Clear();

        SetZoneName();
    }

    /// <summary>
    /// Sums missions and cleared missions over this zone's normal stages at the given difficulty,
    /// e.g. three stages with 3 missions each and 4 clears give 4/9. Within each inner group, the
    /// icon needs a nonzero high score on every entry, and any null, non-normal or other-difficulty
    /// entry marks the group not clear. Each group overwrites _ClearIcon, so the last group
    /// decides.
    /// </summary>
    private void UpdateClearMissionCount(int difficultyId) {
        int current = 0, target = 0;

        Dictionary<int, Dictionary<int, static_stage_item>> data = DataTableManager.Instance.stage_master_DataTable.GetStages(_zoneId);

        bool isZoneClear;
        foreach (KeyValuePair<int, Dictionary<int, static_stage_item>> dic in data) {
            isZoneClear = true;
            foreach (static_stage_item item in dic.Value.Values)
            {
                if (null == item || item.stage_type != 0 || item.difficulty_id != difficultyId) {
                    isZoneClear = false;
                    continue;
                }

                target += item.stage_mission.Count;
                current += Util.GetClearMissionCount(item.stage_id);

                if (isZoneClear)
                {
                    isZoneClear = Util.GetStageHighScore(item.stage_id) != 0;
                }
            }
            _ClearIcon.enabled = isZoneClear;
        }

        _clearCountLabel.text = string.Format("{0}/{1}", current, target);
    }

    protected override void Awake() {
        base.Awake();
        // Gives GetItemHeightWithSubItems a value before ShowStages first runs.
        _heightWithSubItems = RectTransform.sizeDelta.y;
    }
    #endregion

    #region convert locale
    /// <summary>
    /// Either label may be unassigned, so each is written only when present.
    /// </summary>
    private void SetZoneName() {
        string Zonename = string.Empty;
        string labelDescription = string.Empty;
        Util.SplitZoneName(_zoneId, ref Zonename, ref labelDescription);

        if (null != _zoneIdLabel) {
            _zoneIdLabel.text = Zonename;
        }

        if (null != _zoneNameLabel) {
            _zoneNameLabel.text = labelDescription;
        }
    }
    #endregion
    //unity
}
