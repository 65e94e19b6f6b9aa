/*
 * One row in an event zone's stage sub-list. Set fills the mission, stamina and score labels,
 * lights the clear stars, and stores the stage id and the callback that OnClickStageItem passes
 * that id to. The detail button opens the stage's mission popup, which closes itself on confirm.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Timer = JJFramework.Utility.Timer;

public class Event_StageListItem : BaseListItem {
	[SerializeField] private Text _clearCountLabel;
	[SerializeField] private Text _stageNameLabel;
	[SerializeField] private Text _useSteminaLabel;
	[SerializeField] private Text HighScore;
	[SerializeField] private Image[] _miisionClearStars;
	[SerializeField] private Image _clearIcon;
	
	private int _stageId;
	private event Action<int> _onSelectStage;
	
	public void OnClickStageItem() {
		Util.Invoke(_onSelectStage, _stageId);
	}
	
	public void OnClickStageDetailButton() {
		SingletoneMonobehaviour<UIManager>.Instance.OpenStageMissionPopUp(_stageId, OnConfirmStageMissionPopUp);
	}
	
	private void OnConfirmStageMissionPopUp(int popUpId, object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popUpId);
	}
	
	public void Set(int stageId, int cleardMissionCount, int totalMissionCount, int useStemina, ulong iScore, Action<int> onSelectStage) {
		_stageId = stageId;
		
		_clearCountLabel.text = string.Format("{0}/{1}", cleardMissionCount, totalMissionCount);
		// Always shows a minus sign: both 5 and -5 display as -5.
		_useSteminaLabel.text = string.Format("-{0}", Math.Abs(useStemina));
		HighScore.text = string.Format("Score:{0}",iScore);
		_onSelectStage = onSelectStage;
		
		// Enables the first N stars for N cleared missions, so N must not exceed the length of the
		// star array.
		for(int i = 0; i < Util.GetClearMissionCount(stageId); i++) {
			_miisionClearStars[i].enabled = true;
		}
		// Any non-zero high score counts as cleared.
		_clearIcon.enabled = (iScore != 0);
		SetStageName();
	}
	
	public override void Convert_Locale(SystemLanguage eLanguage) {
		base.Convert_Locale(eLanguage);
		SetStageName();
	}
	private void SetStageName() {
		var name = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.stage_name_locale, _stageId);
		// An empty lookup leaves the label's current text in place.
		if(string.IsNullOrEmpty(name)) {
			return;
		}
		
		_stageNameLabel.text = name; 
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
