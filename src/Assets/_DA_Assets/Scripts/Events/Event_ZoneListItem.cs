/*
 * A collapsible zone row in the event list. Set resets the row for a zone, fills the name,
 * thumbnail and cleared-mission totals, and starts a countdown coroutine for time events. Stages
 * queued with Add_Stage become Event_StageListItem rows only on the first ShowStages(true), so
 * every stage must be added before then. ShowStages also recomputes the height the scroll view
 * reads through GetItemHeightWithSubItems. Tapping the row raises OnToggleItem with the zone id
 * for the owning list to handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MiniJSON;
using Timer = JJFramework.Utility.Timer;
using System.Collections;

public class Event_ZoneListItem : BaseListItem {
	[SerializeField] private Text _clearCountLabel;
	[SerializeField] private Text _zoneNameLabel;
	[SerializeField] private Transform _substage;
	[SerializeField] private Image _zonethumbnail;
	[SerializeField] private Text _eventtime;
	[SerializeField] private Button _zonebutton;
	[SerializeField] private Image _ClearIcon;

	private int _zoneId;
	private bool _isShowStages;
	private Action<int> _onStartStage;
	private float _heightWithSubItems;
	public event Action<int> OnToggleItem;
	private List<static_stage_item> stage_list = new List<static_stage_item>();
	private List<Event_StageListItem> _stageListItems = new List<Event_StageListItem>();
	public void Add_Stage(static_stage_item stageinfo)
  	{
		stage_list.Add(stageinfo);
	}

  	public void Set(int zoneId, static_stage_event_item eventinfo, Action<int> onStartStage) {
		_zoneId = zoneId;
		_isShowStages = false;
		UpdateClearMissionCount();
		static_zone_item info = Singletone<DataTableManager>.Instance.zone_table_DataTable.GetData (_zoneId);
    	_zoneNameLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.zone_master_locale, zoneId);
		_onStartStage = onStartStage;
		// Falls back to an empty file name when the zone table has no entry.
		string path = string.Empty;
		if (info != null) {
			path = info.zone;
		}
		_zonethumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ZONE), path));

		// 생성된 스테이지 아이템을 정리한다.
		for (int i = 0; i < _stageListItems.Count; i++) {
			DestroyObject (_stageListItems [i].gameObject);
		}
		_stageListItems.Clear ();
		stage_list.Clear ();
		
		if (eventinfo.event_type == (int)EventType.TimeEvent) {
			StartCoroutine ("Start_CoolTime", eventinfo);
		} else {
			_eventtime.text = string.Empty;
		}
	}

	/// <summary>
	/// Updates the label once per frame. Before start_time it counts down to opening and keeps this
	/// object's Button disabled. It then counts down to end_time, and when that reaches zero it
	/// disables the zone button, shows the closed text and ends.
	/// </summary>
	private IEnumerator Start_CoolTime(static_stage_event_item eventinfo)
	{
		DateTime curday = SingletoneMonobehaviour<TimeManager>.Instance.Now();
		bool isopen = eventinfo.start_time < curday;
		string locale = string.Empty;
		string time = string.Empty;
		if (isopen)
		{
			locale = Util.Dial_Locale(LOCALE_INDEX.cooltime);
		}
		else {
			locale = Util.Dial_Locale(LOCALE_INDEX.next_advent);
		}
			
		while (true)
		{
			yield return null;
			curday = SingletoneMonobehaviour<TimeManager>.Instance.Now();
			TimeSpan cooltime;
			if (isopen)
			{
				cooltime = (eventinfo.end_time) - curday;
				if (cooltime.TotalSeconds <= 0)
				{
					_zonebutton.interactable = false;
					_eventtime.text =  Util.Dial_Locale(LOCALE_INDEX.stage_close);
					break;
                }
			}
			else
			{
				cooltime = eventinfo.start_time - curday;
				GetComponent<Button>().interactable = false;
				if (cooltime.TotalSeconds <= 0)
				{
					GetComponent<Button>().interactable = true;
					isopen = true;
					locale = Util.Dial_Locale(LOCALE_INDEX.cooltime);
					// Skips formatting on the frame the event opens; the next pass counts down
					// toward end_time.
					continue;
				}
					
			}

			// Above one day only the day count is shown. Otherwise the time is unpadded H:M:S, so
			// 1 h 5 min 3 s reads 1:5:3.
			if (cooltime.Days > 0)
			{
				time = string.Format(Util.Dial_Locale(LOCALE_INDEX.day), cooltime.Days);
			}
			else
			{
				time = string.Format(string.Format("{0}:{1}:{2}", cooltime.Hours, cooltime.Minutes, cooltime.Seconds));
			}
			_eventtime.text = string.Format(locale, time);
		}
	}

	public void ShowStages(bool isShow) {
		_isShowStages = isShow;
        // Rows are built only while none exist, so stages added after the first expansion get no
        // row until Set clears the list.
        if (_isShowStages && _stageListItems.Count == 0) {
			CreateStages();
    	}
        // The height is rebuilt from the row's own height plus each stage row while shown. The
        // sub-stage container is toggled only when at least one stage row exists.
        _heightWithSubItems = RectTransform.sizeDelta.y;
        foreach (Event_StageListItem item in _stageListItems) {
			_substage.gameObject.SetActive(_isShowStages);
			if (_isShowStages) {
				_heightWithSubItems += item.GetItemHeightWithSubItems();
			}
        }        
    }

	private void CreateStages() {
		

		// This runs before ShowStages updates the height, so it uses the row's own height. Each
		// stage moves down 0.75 of its scaled height before and after placement, which puts stages
		// one full height apart. With a 150 row and 90 stages: the start is -100 and itemHeight is
		// 60, so stages land at -145 and -235.
		float localPositionY = -GetItemHeightWithSubItems() / 1.5f;
		for (int i = 0; i < stage_list.Count; i++) {
			GameObject obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_EventStageList", false) as GameObject;
			
			if(obj == null) {
				continue;
			}
			Event_StageListItem item = obj.GetComponent<Event_StageListItem>();
			if(item == null) {
				continue;
			}
			float itemHeight = item.GetItemHeightWithSubItems()/1.5f;
			localPositionY -= itemHeight * 0.75f;
			item.RectTransform.localPosition = new Vector3(item.RectTransform.localPosition.x, localPositionY, item.RectTransform.localPosition.z);
			
			Util.LinkTransform(_substage, item.RectTransform);
			_stageListItems.Add(item);
			
			
			var CleardMissionCount = Util.GetClearMissionCount(stage_list[i].stage_id);
			var StageIScore = Util.GetStageHighScore(stage_list[i].stage_id);
			item.Set(stage_list[i].stage_id, CleardMissionCount
				, stage_list[i].stage_mission.Count, stage_list[i].use_stamina, StageIScore, OnSelectStage);
			
			localPositionY -= itemHeight * 0.75f;
		}
	}
	
	private void OnSelectStage(int stageId) {
        JJDebug.Log("Select Stage : " + stageId);
		UiQuestInfo info = new UiQuestInfo(QuestType.Event);
        SingletoneMonobehaviour<InGameDataManager>.Instance.QuestType = QuestType.Event;
		info.Type = QuestType.Single;
		info.StageId = stageId;
		info.zoneid = _zoneId;
		
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, info);

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
	}
	
	
	public void OnClickZoneItem() {
        JJDebug.Log("Click Zone : " + _zoneId);
		Util.Invoke(OnToggleItem, _zoneId);
    }
	
	protected override void Awake() {
        base.Awake();
        _heightWithSubItems = RectTransform.sizeDelta.y;
    }
	
	public override float GetItemHeightWithSubItems() {
        return _heightWithSubItems;
    }

    /// <summary>
    /// Totals missions and cleared missions over the zone's Normal stages; two stages of 3 missions
    /// with 2 and 1 cleared give 3/6. The clear icon is on only if every Normal stage in a group
    /// has a non-zero high score. Each group overwrites the icon, so the last group decides.
    /// </summary>
    private void UpdateClearMissionCount() {
		var MaxMission = 0;
		var Score = 0;
		int zoneKey = _zoneId;
		var items = Singletone < DataTableManager > .Instance.stage_master_DataTable.GetStages(zoneKey);
		bool isOpen;
		foreach (var inner in items) {
			isOpen =true;
			foreach (var stage in inner.Value.Values) {
				if (stage == null || 
			    	stage.stage_type != (int)StageType.Normal)
					continue;
        		MaxMission += stage.stage_mission.Count;
				Score += Util.GetClearMissionCount(stage.stage_id);
				if (isOpen)
				{
					isOpen = Util.GetStageHighScore (stage.stage_id) != 0;
				}
    		}
			_ClearIcon.enabled = isOpen;
		}
		_clearCountLabel.text = string.Format("{0}/{1}", Score, MaxMission);
    }
}
