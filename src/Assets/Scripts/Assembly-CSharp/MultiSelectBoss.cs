/*
 * The boss-selection step of the multiplayer flow. Open takes the UiQuestInfo from the previous
 * screen and adds one row per multi boss id from the monster table. It sizes the scroll content
 * only after all rows exist. Choosing a row writes the boss id into that same UiQuestInfo and
 * moves to stage selection with it. Close empties the list, and Push returns the shared quest
 * info.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MultiSelectBoss : BaseUIFrame 
{
	[SerializeField]
	private ScrollViewHelper	_scrollViewHelper;
	private int					_selectStageId;
	private UiQuestInfo			_questInfo;

	public void OnClickBackButton()
	{
		GameSceneController.Instance.CloseUi(this);
	}

	private void AddItem(int bossId)
	{
		GameObject	obj	= ResourceManager.Instance.Create("prefab_ui_multi_bosslistitem", false) as GameObject;

		// A failed create or a prefab lacking the row component skips that boss without adding a
		// row.
		if(null == obj)
		{
			return;
		}

		MultiBossListItem	item	= obj.GetComponent<MultiBossListItem>();

		if(null == item)
		{
			return;
		}

		_scrollViewHelper.AddItem(item);
		item.Set(bossId, OnClickMultiBoss);
	}

	private void OnClickMultiBoss(int bossId)
	{
		_questInfo.BossId	= bossId;

		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_multi_selectstage, _questInfo);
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

	public override void Open (object param)
	{
		base.Open (param);

        // Open requires param to be a UiQuestInfo; the log below and later boss clicks both read
        // it.
        _questInfo = param as UiQuestInfo;

        Debug.Log("Multi Game Info : " + _questInfo.Type + " / " + _questInfo.BossId + " / " + _questInfo.StageId);

		foreach(int bossId in Singletone<DataTableManager>.Instance.monster_master_DataTable.MultiBossIds)
		{
			this.AddItem(bossId);
		}

		// Runs after the loop so the content size covers every row just added.
		_scrollViewHelper.CalcurateContentSize();
	}
	
	public override void Close ()
	{
        // Removes the rows built by Open, so the next Open starts from an empty list.
        _scrollViewHelper.Clear();

		base.Close ();
	}

	public override object Push()
	{
		return _questInfo;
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
