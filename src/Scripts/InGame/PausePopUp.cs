/*
 * Runs the in-game pause popup: it shows the stage label and score targets, and lets the player
 * continue or give up. OnEnable resets the layers, hooks the device back button to continue, and
 * marks each target the current score has reached. Start fills the stage texts and target numbers,
 * and greys out giving up until the tutorial is done. Both choices end in SetEscape, which reports
 * true or false through the popup's select event and then closes the popup. Giving up first passes
 * through a yes/no popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PausePopUp : BasePopUpFrame
{
    #region Serialize Attribute
    [SerializeField]
    private GameObject _selectLayer;
    [SerializeField]
    private GameObject _popupLayer;
    [SerializeField]
    private Text _stageNumber;
    [SerializeField]
    private Text _stageName;
    [SerializeField]
    private Text EscapeButtonText;
    [SerializeField]
    private Text ReturnButtonText;
    [SerializeField]
    private Button EscapeButton;
    [SerializeField]
    private Button ReturnButton;
    /// <summary>
    /// ScoreFonts and ScoreClears are indexed together: entries 0, 1 and 2 stand for the low, mid
    /// and high targets. OnEnable reads ScoreClears at every ScoreFonts index, so it needs at least
    /// as many entries.
    /// </summary>
    [SerializeField]
    private ST_ImageString[] ScoreFonts = null;
    [SerializeField]
    private GameObject[] ScoreClears = null;
    #endregion
    
    #region Lifecycle Methods
    private void Start()
    {
        // Without the in-game manager there is no current stage id to look up, so the labels and
        // the escape button keep their prefab state.
        if (InGameManager.Instance == null) return;
        var _stageMasterData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(InGameManager.Instance.CurrentStageId);

        // Giving up stays disabled until the tutorial is done, and OnClickEscapeButton checks the
        // same flag, so the two must change together.
        if (Singletone<UserDataManager>.Instance.IsTutorialDone() == false)
        {
            EscapeButtonText.color = StaticValues.Values.DisabledButtonColor;
            EscapeButton.interactable = false;
        }
        else
        {
            EscapeButtonText.color = new Color(1f, 1f, 1f, 1f);
            EscapeButton.interactable = true;
        }

        if (_stageName != null)
        {
            // With no stage row both labels are hidden, and the return also skips filling the
            // score targets.
            if (_stageMasterData == null)
            {
                _stageName.gameObject.SetActive(false);
                _stageNumber.gameObject.SetActive(false);
                return;
            }
            _stageName.gameObject.SetActive(true);
            _stageNumber.gameObject.SetActive(true);

            string localeName = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.stage_name_locale, _stageMasterData.stage_id);

            // The localized name is split at its first space into number and title, so "3 Forest"
            // gives "3" and "Forest". With no space the index is -1, which leaves the number empty
            // and makes the title the whole string. A trailing space leaves the title empty.
            int spaceLocation = localeName.IndexOf(" ", StringComparison.Ordinal);

            if (_stageNumber != null)
                _stageNumber.text = (spaceLocation < 1) ? String.Empty : localeName.Substring(0, spaceLocation);

            if (_stageName != null)
                _stageName.text = (spaceLocation >= localeName.Length - 1) ? String.Empty : localeName.Substring(spaceLocation + 1);

            static_stage_item stageData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(InGameManager.Instance.CurrentStageId);
            if (stageData != null)
            {
                for (int i = 0; i < ScoreFonts.Length; ++i)
                {
                    int value = 0;
                    switch (i)
                    {
                        case 0:
                            value = stageData.score_target_low;
                            break;
                        case 1:
                            value = stageData.score_target_mid;
                            break;
                        case 2:
                            value = stageData.score_target_high;
                            break;
                    }

                    // Indices past 2 keep value 0. The "#,0" format groups thousands, so 12500
                    // prints as 12,500.
                    ScoreFonts[i].SetString(value.ToString("#,0"));
                }
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// While the popup is enabled this also runs for the device back button, and it reports false,
    /// meaning resume.
    /// </summary>
    public void OnClickContinueButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        SetEscape(false);
    }
    public void OnClickEscapeButton()
    {
        if (Singletone<UserDataManager>.Instance.IsTutorialDone() == false)
            return;

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        //게임을 강제종료 하시겠습니까?
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6), Util.Dial_Locale(LOCALE_INDEX.pause_giveup_game),OnSelectEscapeGame);
    }
    public void OnClickBallPos()
    {
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Callback for the yes/no popup: it closes that popup first, then forwards the choice. The
    /// value is unboxed as a bool.
    /// </summary>
    private void OnSelectEscapeGame(int popupId, object isEscape)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        SetEscape((bool)isEscape);
    }
    /// <summary>
    /// Listeners get the result through the select event before ClosePopUp runs for this popup.
    /// </summary>
    private void SetEscape(bool isEscape)
    {
        //Click Escape Event
        Util.Invoke(_onSelectEvent, PopupId, isEscape);

        //Close PopUp
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }
    #endregion

    protected override void OnEnable()
    {
        base.OnEnable();
        // The handler is added here and removed in OnDisable. The back button therefore resumes
        // play only while the popup shows, and reopening does not add the handler twice.
        InputManager.OnClickBackButtonEvent += OnClickContinueButton;

        Util.NullCheckSetActive(_selectLayer, false);
        Util.NullCheckSetActive(_popupLayer, true);
        var _stageMasterData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(InGameManager.Instance.CurrentStageId);
        if (_stageMasterData != null)
        {
            for (int i = 0; i < ScoreFonts.Length; ++i)
            {
                int value = 0;
                switch (i)
                {
                    case 0:
                        value = _stageMasterData.score_target_low;
                        break;
                    case 1:
                        value = _stageMasterData.score_target_mid;
                        break;
                    case 2:
                        value = _stageMasterData.score_target_high;
                        break;
                }

                // A target counts as reached when the score is equal or higher, so a target of
                // 5,000 with a score of 5,000 shows the clear mark. Entries past index 2 compare
                // against 0 and are always marked.
                bool isClear = (ulong)(long)value <= InGameManager.Instance.GetScore();
                ScoreClears[i].SetActive(isClear);
            }
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickContinueButton;
    }
}
