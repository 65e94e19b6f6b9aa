/*
 * Single-player quest screen that lists zones as expandable ZoneListItem rows, filtered by a
 * difficulty tab, with a separate per-zone difficulty shown on each row. Open selects tab 1
 * through InitLevels, which clears the list and rebuilds it from the stage master table. A zone
 * appears only for normal stages (stage_type 0) whose difficulty matches the tab and whose zone
 * passes Check_Last_Zone_Clear. Rows are tracked by zone id, and tapping a row expands its stages
 * while collapsing the one open before. Until the tutorial is done, several buttons are ignored
 * and the tutorial manager is notified instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SingleQuest : BaseUIFrame {
    private enum DIFFICULTY : int
    {
        EASY = 0,
        NORMAL,
        HARD,
        EXTRAHARD
    }

    #region member
    [SerializeField]
    private ScrollViewHelper _scrollViewHelper;
	[SerializeField]
	private ScrollRect _scrollRect;
    [SerializeField]
    private List<Button> levelbuttons;

    public Button BackButton;

    /// <summary>
    /// Active difficulty tab, 1-based. Close sets it to 0 so that the InitLevels(1) call in the
    /// next Open is not skipped by its same-level check.
    /// </summary>
    private int _selectedlevel;

	/// <summary>
	/// Maps each zone id to its row in the current list; row lookups, enabling and expanding all go
	/// through it. It is cleared together with mZoneList and the scroll view before every rebuild.
	/// </summary>
	private Dictionary<int, ZoneListItem> _dictionary = new Dictionary<int, ZoneListItem> ();
    private List<ZoneListItem> mZoneList = new List<ZoneListItem>();

    /// <summary>
    /// Zone whose stages are expanded, or -1 for none. Open re-expands it only when the value is
    /// greater than 0.
    /// </summary>
    private int _selectedZoneId = -1;

    /// <summary>
    /// Indexed by a difficulty id from 0 to 3, in step with ImagePath_BG_Collor below; an id
    /// outside that range throws IndexOutOfRangeException in AddItem.
    /// </summary>
    public string[] Difficult_Text = new string[4] { "Easy", "Normal", "Hard", "ExtraHard" };
    //각 난이도별 컬러
    public string[] ImagePath_BG_Collor = new string[4] { "Image/Ui/ETC/StageSelect_Yellow.png",
                                                         "Image/Ui/ETC/StageSelect_Yellow.png",
                                                         "Image/Ui/ETC/StageSelect_Red.png",
                                                         "Image/Ui/ETC/StageSelect_Green.png"}; 

    // zone별 난이도 체크
    private Dictionary<int, int> _selectedlevelList = new Dictionary<int, int>(0);

    #endregion

    #region public interface
    public void SetBackButton(bool iIs)
    {
        BackButton.interactable = iIs;
    }

	public ScrollRect GetScrollRect()
	{
		return this._scrollRect;
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException when the zone is not in the current list.
	/// </summary>
	public ZoneListItem GetZoneListItem(int iZoneId)
	{
		return this._dictionary[iZoneId];
	}

	/// <summary>
	/// Leaves only the row for iZoneId clickable; every other row ignores taps through its disabled
	/// flag. An id with no row disables all of them.
	/// </summary>
	public void SetEnableZoneList(int iZoneId)
	{
		foreach (var var in this._dictionary.Values)
		{
			if (false == var.GetZoneId().Equals(iZoneId))
				var.SetEnable(false);
			else
				var.SetEnable(true);
		}
	}
    #endregion

    #region onclick button
    public void OnClickBackButton() {
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.CloseUi(this);
    }
    #endregion

    #region zonelist method
    /// <summary>
    /// Creates one zone row and registers it. Only the first difficulty seen for a zone is stored
    /// in _selectedlevelList, so an existing choice is kept. The handler is removed before it is
    /// added so it stays attached once. _dictionary.Add throws ArgumentException if the zone
    /// already has a row.
    /// </summary>
    private void AddItem(int zoneId, int difficultyId) {
        GameObject obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_ZoneList", false) as GameObject;
        if (null == obj) {
            return;
        }

        ZoneListItem item = obj.GetComponent<ZoneListItem>();
        if (null == item) {
            return;
        }

        _scrollViewHelper.AddItem(item);

        //difficlut : 초기화
        if(false == _selectedlevelList.ContainsKey(zoneId)) {
            _selectedlevelList.Add(zoneId, difficultyId);
        }

        //difficult
        item._difficultIcon.GetComponent<Image>().sprite = Util.LoadTextureToSprite(ImagePath_BG_Collor[difficultyId]);
        // The background image and the caption both come from the difficulty id, e.g. 2 gives the
        // red image and "Hard".
        item._difficultIcon.transform.FindChild("Text").GetComponent<Text>().text = Difficult_Text[difficultyId];

        item.Set(zoneId, difficultyId, OnStartStage);
        item.OnToggleItem -= OnToggleZoneListItem;
        item.OnToggleItem += OnToggleZoneListItem;
		// New rows start collapsed; their stage rows are created only when the row is first
		// expanded.
		item.ShowStages (false);
        mZoneList.Add(item);
		_dictionary.Add (zoneId, item);
    }

    /// <summary>
    /// Tapping the open zone collapses it and resets the selection to -1. Tapping another zone
    /// collapses the previous one and expands the new one; a previous value of -1 has no effect,
    /// because SetShowStages skips ids without a row.
    /// </summary>
    private void OnToggleZoneListItem(int zoneId) {
        //이전에 선택된 항목일 경우
        if(_selectedZoneId == zoneId) {
            SetShowStages(zoneId, false);
            _selectedZoneId = -1;

            SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        }
        //새로운 항목일 경우 열고, 이전 항목은 닫기
        else {
            SetShowStages(_selectedZoneId, false);
            SetShowStages(zoneId, true);
            _selectedZoneId = zoneId;

            SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);


            //로컬에서 튜토리얼 안되있다면... 첫피드백
           if(false == UserDataManager.Instance.IsTutorialDone())
           {
                TutorialManager.Instance.FeedbackFromMenu("FeedbackFromSingleQuest");
           }
           
        }

        // Expanding or collapsing changes row heights, so the scroll content is resized after
        // either branch.
        _scrollViewHelper.CalcurateContentSize();
    }

    private void SetShowStages(int zoneId, bool isShow) {
        if(_dictionary.ContainsKey(zoneId)) {
            _dictionary[zoneId].ShowStages(isShow);
        }
    }

    private void OnStartStage(int stageId) {
        JJDebug.Log("Start Stage : " + stageId);
    }
    #endregion

    #region unity method

    public override void Close()
    {
        base.Close();
        this._selectedlevel = 0;
    }

    /// <summary>
    /// InitLevels(1) rebuilds only when the current tab differs, which Close ensures by resetting
    /// the tab to 0.
    /// </summary>
    public override void Open(object param) {
        base.Open(param);
        InitLevels(1);

        //로컬에서 튜토리얼 안되있다면... 갱신
        if (false == UserDataManager.Instance.IsTutorialDone())
        {
            TutorialManager.Instance.BootTutorial();
        }

        // OnClickLevelforZone sets the selection to 0, so after a per-zone difficulty change
        // nothing is re-expanded.
        if (0 < _selectedZoneId) {
            SetShowStages(_selectedZoneId, true);
            _scrollViewHelper.CalcurateContentSize();
        }
    }

    /// <summary>
    /// Switches the difficulty tab and rebuilds the zone list; asking for the current level returns
    /// at once, with no sound and no rebuild. The button for the chosen level is disabled, e.g.
    /// level 2 disables levelbuttons[1] and enables the rest.
    /// </summary>
    public void InitLevels(int level)
    {
        if(_selectedlevel == level)
        {
            return;
        }

        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        for(int i = 0; i < levelbuttons.Count; ++i)
        {
            levelbuttons[i].interactable = i != (level-1);
        }

        _selectedlevel = level;

        _dictionary.Clear();
        mZoneList.Clear();

        this._scrollViewHelper.Clear ();
        
        Create_Zone_List_EachDifficulty();
    }

    /// <summary>
    /// Cycles one zone's displayed difficulty and rebuilds the whole list; it is ignored until the
    /// tutorial is done. Any expanded zone is dropped, because every row is recreated.
    /// </summary>
    public void OnClickLevelforZone(int iZoneId)
    {
        //로컬에서 튜토리얼 안끝났으면
        if (false == UserDataManager.Instance.IsTutorialDone())
        {
            return;
        }

        //열린 항목 초기화
        _selectedZoneId = 0;

        _dictionary.Clear();
        mZoneList.Clear();

        this._scrollViewHelper.Clear();

        // Wraps after 3: 1 becomes 2, 2 becomes 3 and 3 becomes 1. The indexer throws for a zone
        // that was never registered; Create_Zone_List_EachDifficulty registers every zone that has
        // a normal stage.
        _selectedlevelList[iZoneId] = (_selectedlevelList[iZoneId] + 1 > 3) ? 1 : _selectedlevelList[iZoneId] + 1;

        Create_Zone_List_EachDifficulty();
    }

	protected override void OnEnable()
	{
        base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}

    protected override void OnDisable()
	{
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
    #endregion

    /// <summary>
    /// Builds the zone list using each stage's table difficulty instead of the per-zone choice. It
    /// skips zones already shown, non-normal stages, other difficulties and zones that fail
    /// Check_Last_Zone_Clear.
    /// </summary>
    private void Create_Zone_List()
    {
        List<int> alreadyDisplayed = new List<int>();

        foreach (static_stage_item data in DataTableManager.Instance.stage_master_DataTable.List)
        {
            if (false == alreadyDisplayed.Contains(data.zone_id) && data.stage_type == 0)
            {
                if (data.difficulty_id != this._selectedlevel)
                {
                    continue;
                }
                if (!UserDataManager.Instance.Check_Last_Zone_Clear(data.zone_id, this._selectedlevel))
                {
                    continue;
                }

                AddItem(data.zone_id, data.difficulty_id);
                alreadyDisplayed.Add(data.zone_id);
            }
        }

        _scrollViewHelper.CalcurateContentSize();
    }

    /// <summary>
    /// Walks every stage row and adds each zone at most once. Every zone with a normal stage is
    /// registered with difficulty 1 before the tab and clear filters run, so OnClickLevelforZone
    /// can cycle it even when it is not shown. A zone is marked as shown only when its row is
    /// added, so its later stages are tested again if earlier ones failed the filters.
    /// </summary>
    private void Create_Zone_List_EachDifficulty()
    {
        List<int> alreadyDisplayed = new List<int>();

        foreach (static_stage_item data in DataTableManager.Instance.stage_master_DataTable.List)
        {
            if (alreadyDisplayed.Contains(data.zone_id) || data.stage_type != 0)
            {
                continue;
            }

            //for Each ZoneList
            //each difficulty for zone setting
            if (false == _selectedlevelList.ContainsKey(data.zone_id))
            {
                _selectedlevelList.Add(data.zone_id, 1);
            }

            if (data.difficulty_id != this._selectedlevel)
            {
                continue;
            }
            if (!UserDataManager.Instance.Check_Last_Zone_Clear(data.zone_id, _selectedlevel))
            {
                continue;
            }

            // The row shows the per-zone difficulty, which can differ from the tab used for
            // filtering.
            AddItem(data.zone_id, _selectedlevelList[data.zone_id]);
            alreadyDisplayed.Add(data.zone_id);
        }

        _scrollViewHelper.CalcurateContentSize();
    }

    /// <summary>
    /// Opens the mailbox; ignored until the tutorial is done.
    /// </summary>
    public void OnClickGiftButton()
    {
        //로컬에서 튜토리얼 안끝났으면
        if (false == UserDataManager.Instance.IsTutorialDone())
        {
            return;
        }

        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_mailbox);
    }
}
