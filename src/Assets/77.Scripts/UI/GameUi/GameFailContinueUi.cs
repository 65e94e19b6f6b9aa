/*
 * Offers a continue-or-give-up choice after a failed game. Open shows the combined gift and
 * regular golden balls against a fixed cost of 3. Yes, if the player has enough balls, closes the
 * frame and, outside multiplayer, posts a continuePage request whose callback revives all balls
 * and records a Continue mission value. No and the back button ask for confirmation before
 * clearing balls, stage and effects and returning to the lobby.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameFailContinueUi : BaseUIFrame
{

    /// <summary>
    /// Cost of one continue, shown in the prompt and checked on Yes.
    /// </summary>
    private const int _useGoldenBall = 3;

    [SerializeField]
    private Text _commentLabel;
    [SerializeField]
    private Text _useGoldenBallLabel;

    public override void Open(object param)
    {
        base.Open(param);

        _commentLabel.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.continue_game), UserDataManager.GiftGoldenBall.Value + UserDataManager.GoldenBall.Value);
        _useGoldenBallLabel.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.continue_use_goldenball), _useGoldenBall);
    }

    public virtual void OnClickYesButton()
    {
        // With 1 gift and 2 regular balls the sum of 3 passes; with 2 in total the tap is ignored
        // without a message.
        if (_useGoldenBall > UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value)
            return;

        OnClickButton(true);
    }

    private void OnSelectVisitShop(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
        if ((bool)value)
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 2);
        }
    }

    public virtual void OnClickNoButton()
    {
        // Confirm Popup
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp
            (
                Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6),
                Util.Dial_Locale(LOCALE_INDEX.continue_giveup_game),
                OnSelectGiveUp
            );
    }

    private void OnClickButton(bool isContinue)
    {
        SingletoneMonobehaviour<UIManager>.Instance.CloseUi(this);

        if (true == isContinue)
        {
            // 멀티인 경우는 여기에서 처리하지 않는다.
            if (SingletoneMonobehaviour<InGameDataManager>.Instance.isMulti)
                return;

            QPacket pkt = new QPacket("continuePage", PACKET_TYPE.POST);
            pkt.Headers.Add("gamekey", UserDataManager.GameKey.Value);
            // Continue_Play_CallBack closes this frame again through GameSceneController, then
            // revives the balls.
            SingletoneMonobehaviour<TestServer>.Instance.Send(pkt, Continue_Play_CallBack, false);
            return;
        }

        InGameManager.Instance.RemoveAllBall();
        InGameManager.Instance.RemoveStage();
        GameSceneController.Instance.ActiveLobby();
        SingletoneMonobehaviour<EffectManager>.Instance.DeactiveAllEffect();
    }

    private void ContinueGame()
    {
        GameSceneController.Instance.CloseUi(this);
        InGameManager.Instance.ReviveAllBall(true);
    }

    private void Continue_Play_CallBack(object[] obj)
    {
        ContinueGame();
        InGameManager.Instance.SetStageMissionValue(StageMissionType.Continue, 1);
    }

    private void OnSelectGiveUp(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

        // 게임 진행을 포기한다
        if ((bool)value)
        {
            OnClickButton(false);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Bound only while enabled, so the back button opens the give-up prompt just while this
        // frame is shown.
        InputManager.OnClickBackButtonEvent += OnClickNoButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickNoButton;

    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
