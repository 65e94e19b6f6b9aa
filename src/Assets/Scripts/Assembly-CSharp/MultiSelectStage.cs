/*
 * The stage-selection step of the multiplayer flow, after a boss is chosen. Open lists each multi
 * stage whose structure entry names the chosen boss. A click writes the stage id and zone 1 into
 * the shared UiQuestInfo, then moves to helper selection. Close empties the list, and Push returns
 * the quest info.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MultiSelectStage : BaseUIFrame 
{
	[SerializeField]
	private ScrollViewHelper	_scrollViewHelper;
	private int					_selectStageId;
	private UiQuestInfo			_questInfo;

	public void OnClickBackButton()
	{
		GameSceneController.Instance.CloseUi(this);
	}

	private void AddItem(int stageId)
	{
		GameObject	obj	= ResourceManager.Instance.Prefab_Create("prefab_ui_multi_stagelistitem", false) as GameObject;

		if(null == obj)
		{
			return;
		}

        MultiBossStageListItem item = obj.GetComponent<MultiBossStageListItem>();

		if(null == item)
		{
			return;
		}

		_scrollViewHelper.AddItem(item);

        item.Set(stageId, OnClickMultiBoss);
	}

	public override void Close ()
	{
        _scrollViewHelper.Clear();

		base.Close ();
	}

    private void OnClickMultiBoss(int stageId)
    {
        JJDebug.Log("Click Select Boss Stage : " + stageId);

        _questInfo.StageId  = stageId;
        // Zone id is fixed at 1 for every stage chosen on this screen.
        _questInfo.zoneid   = 1;

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, _questInfo);
    }

    /// <summary>
    /// 멀티 스테이지 정보를 넣어준다 
    /// </summary>
    /// <param name="param"></param>
	public override void Open(object param)
	{
		base.Open(param);

        // Open requires param to be a UiQuestInfo whose BossId was set on the boss screen, since
        // the filter below reads it.
        _questInfo = param as UiQuestInfo;

        Debug.Log("Multi Game Info : " + _questInfo.Type + " / " + _questInfo.BossId + " / " + _questInfo.StageId);

		// Example: with multi stage ids 10 and 11, where only stage 11's multi_boss_id_list holds
		// the chosen BossId, one row is added, for stage 11.
		foreach(int stageId in Singletone<DataTableManager>.Instance.stage_master_DataTable.MultiStageIds)
		{
			Constants.static_stage_structure_datas_item	data	= Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(stageId);

			// Stages with no structure entry are skipped rather than listed.
			if(null == data)
			{
				continue;
			}

			if(false == data.multi_boss_id_list.Contains(_questInfo.BossId))
			{
				continue;
			}

            this.AddItem(data.stage_id);
		}

		_scrollViewHelper.CalcurateContentSize();
	}

	public override object Push ()
	{
		return _questInfo;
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
	
	// Use this for initialization
	private void Start ()
	{
	}

	// Update is called once per frame
	private void Update () 
	{
	}
}
