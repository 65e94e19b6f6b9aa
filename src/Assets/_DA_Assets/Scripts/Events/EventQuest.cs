/*
 * Builds the event zone list. On each Open it clears the scroll view and walks the stage-event
 * table, keeping events that are still running or, for other event types, that match today's
 * weekday. It looks up each event's stage and groups the stages by zone, one Event_ZoneListItem
 * per zone. Tapping a zone expands its stage sub-list and collapses any other, so at most one zone
 * is open through _selectedZoneId. The scroll content size is recalculated after every change.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EventQuest : BaseUIFrame  {
	[SerializeField] private ScrollViewHelper _scrollViewHelper;
	
	private Dictionary<int, Event_ZoneListItem> _dictionary = new Dictionary<int, Event_ZoneListItem>();
	private List<Event_ZoneListItem> mZoneList = new List<Event_ZoneListItem>();
	
	/// <summary>
	/// -1 means no zone is expanded. Open does not reset this, so the zone last expanded opens
	/// again when the frame reopens.
	/// </summary>
	private int _selectedZoneId = -1;
	
	public void OnClickBackButton() {
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);		
		GameSceneController.Instance.CloseUi(this);
	}
	private void AddItem(static_stage_item stageinfo, static_stage_event_item eventinfo) {
		GameObject obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_EventZoneList", false) as GameObject;

		if(obj == null) {
			return ;

		}
		Event_ZoneListItem item = obj.GetComponent<Event_ZoneListItem>();
		if(item == null) {
			return ;
		}
		
		_scrollViewHelper.AddItem(item);
		// Set clears the item's stage list, so the first stage has to be added after this call.
		// The zone's countdown uses the data of this first event.
		item.Set(stageinfo.zone_id, eventinfo, OnStartStage);
		
		// Removing before adding keeps the handler from being attached twice when the same item is
		// set up again.
		item.OnToggleItem -= OnToggleZoneListItem;
		item.OnToggleItem += OnToggleZoneListItem;
		item.ShowStages(false);
		mZoneList.Add(item);
		_dictionary.Add(stageinfo.zone_id, item);
		_dictionary[stageinfo.zone_id].Add_Stage(stageinfo);
	}
	private void OnToggleZoneListItem(int zoneId) {
		if(_selectedZoneId == zoneId) {
			SetShowStages(zoneId, false);
			_selectedZoneId = -1;
			SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);			
		} else {
			// Collapses the previously expanded zone, if there is one.
			SetShowStages(_selectedZoneId, false);
			SetShowStages(zoneId, true);
			_selectedZoneId = zoneId;
			SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);						
		}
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

	public override void Open(object param) {
		base.Open(param);
		_dictionary.Clear ();
		mZoneList.Clear();
		_scrollViewHelper.Clear();
		Create_Zone_List ();
		if(_selectedZoneId > 0) {
			SetShowStages(_selectedZoneId, true);
			_scrollViewHelper.CalcurateContentSize();
        }

    }

	protected override void OnEnable() {
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}
	
	protected override void OnDisable() {
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}
	
	
	private void Create_Zone_List() {


		//시간제이벤트 또는 스테이지별이벤트
		foreach (static_stage_event_item eventInfo in  Singletone<DataTableManager>.Instance.stage_event_DataTable.List)
		{
			DateTime DT = SingletoneMonobehaviour<TimeManager>.Instance.Now();				
			// Stage and time events are hidden once end_time has passed. Any other event_type is
			// read as a DayOfWeek number with Sunday as 0, so a value of 3 shows only on
			// Wednesday.
			if(eventInfo.event_type == (int)EventType.Stage || eventInfo.event_type == (int)EventType.TimeEvent)
			{
				
				if(eventInfo.end_time < DT )
				{
					continue;
				}
			}
			else
			{
				if((int)DT.DayOfWeek != eventInfo.event_type)
				{
					continue;
				}
			}

			static_stage_item info = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(eventInfo.stage_id);
			if(info != null) {
				// A later event in an already listed zone only adds its stage. Only the first
				// event in a zone creates the item, which keeps Dictionary.Add from meeting a
				// duplicate zone id.
				if(_dictionary.ContainsKey(info.zone_id)) {
					_dictionary[info.zone_id].Add_Stage(info);
				} else {
					AddItem(info, eventInfo);
				}
			}
		}
		_scrollViewHelper.CalcurateContentSize();
	}
}
