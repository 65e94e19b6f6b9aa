/*
 * One stage row inside an expanded zone, showing the clear count, stamina cost, high score, boss
 * mark, mission stars and a clear icon. Set fills the row and stores the select callback. Tapping
 * the row passes the stored stage id to that callback, while the detail button opens the stage
 * mission popup. The stage name is split into header and description labels and applied again on a
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StageListItem : BaseListItem {
    #region member
    [SerializeField]
    private Text _clearCountLabel;

    [SerializeField]
    private Text _stageIdLabel;

    [SerializeField]
    private Text _stageNameLabel;

    [SerializeField]
    private Text _useSteminaLabel;

    [SerializeField]
    private Text HighScore;

    [SerializeField]
    private GameObject _obj_boss;

    [SerializeField]
    private Image[] _miisionClearStars;

    [SerializeField]
    private Image _clearIcon;

    private int _stageId;
    #endregion

    /// <summary>
    /// Callback given to Set; Util.Invoke passes _stageId to it.
    /// </summary>
    private event Action<int> _onSelectStage;

    #region button
    public void OnClickStageItem() {
        Util.Invoke<int>(_onSelectStage, _stageId);
    }

    public void OnClickStageDetailButton() {
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        UIManager.Instance.OpenStageMissionPopUp(_stageId, OnConfirmStageMissionPopUp);
    }
    #endregion

    private void OnConfirmStageMissionPopUp(int popUpId, object value) {
        SoundManager.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // Confirming the mission popup only closes it by id.
        UIManager.Instance.ClosePopUp(popUpId);
    }



    //set
    #region init
    public void Set(int stageId, int cleardMissionCount, int totalMissionCount, int useStemina, UInt64 iScore, bool isboss, System.Action<int> onSelectStage) {

        _stageId = stageId;
        _clearCountLabel.text = string.Format("{0}/{1}", cleardMissionCount, totalMissionCount);
        // The cost is shown as negative whatever its sign, e.g. 5 and -5 both give "-5".
        _useSteminaLabel.text = string.Format("-{0}", Math.Abs(useStemina));
        
        HighScore.text = string.Format("Score:{0}", iScore);

        _onSelectStage = onSelectStage;

        //Boss Mark
        _obj_boss.SetActive(isboss);

        // Stars are only switched on here: the first N are enabled, where N is the stage's cleared
        // mission count.
        for(int i = 0; i < Util.GetClearMissionCount(stageId); ++i) {
            _miisionClearStars[i].enabled = true;
        }

        // The clear icon shows once a score above 0 is recorded.
        _clearIcon.enabled = 0 == iScore ? false : true;
        SetStageName();
    }

    public void SetClearInfomation(int iZoneID, int iStageId)
    {

    }

    #endregion

    #region convert locale
    public override void Convert_Locale(SystemLanguage eLanguage) {
        base.Convert_Locale(eLanguage);
        SetStageName();
    }

    /// <summary>
    /// Either label may be unassigned, so each is written only when present.
    /// </summary>
    private void SetStageName() {
        string labelHeader = string.Empty;
        string labelDescription = string.Empty;
        Util.SplitStageName(_stageId, ref labelHeader, ref labelDescription);

        if (null != _stageIdLabel) {
            _stageIdLabel.text = labelHeader;
        }

        if (null != _stageNameLabel) {
            _stageNameLabel.text = labelDescription;
        }
    }
    #endregion
}
