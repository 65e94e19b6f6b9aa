/*
 * Offers a continue after a failed run for two golden balls, counting gift and regular balls
 * together. Pressing yes with too few balls asks to visit the shop and goes to the lobby on
 * confirm. Otherwise the frame closes and a continuePage request is posted, whose callback revives
 * all balls and records a Continue mission. Pressing no, or the back button, asks to give up; on
 * confirm it closes the frame and shows game over.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using Timer = JJFramework.Utility.Timer;

public class ContinueUi : BaseUIFrame {
	private const int _useGoldenBall = 2;
	private const int _useGoldenBallForFailGame = 3;
	[SerializeField] private UnityEngine.UI.Text Title;
	[SerializeField] private UnityEngine.UI.Text _commentLabel;
	[SerializeField] private UnityEngine.UI.Text _useGoldenBallLabel;

	/// <summary>
	/// Shows the player's combined golden ball total and the fixed continue cost.
	/// </summary>
	public override void Open(object param) {
		base.Open(param);
		Title.text = Util.Dial_Locale(LOCALE_INDEX.ingame_continue);
		_commentLabel.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.continue_game), 
		                                   UserDataManager.GiftGoldenBall.Value + UserDataManager.GoldenBall.Value);
		_useGoldenBallLabel.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.continue_use_goldenball), _useGoldenBall);
    }


	public virtual void OnClickYesButton()
	{
		// Regular and gift golden balls count together, so one of each is enough to continue.
		if (UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value < _useGoldenBall) {
			SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(
				Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, (int)LOCALE_INDEX.game_information),
				string.Format(Util.Dial_Locale(LOCALE_INDEX.lick_gotoshop_msg), Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.cost_type_locale, (int)COST_TYPE.Gem)), OnSelectVisitShop);
		} else {
			OnClickButton(true);
		}

	}

	private void OnSelectVisitShop(int popupId, object value) {
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
		// The popup value is expected to be a bool; true means the player agreed.
		if((bool)value) {
			SingletoneMonobehaviour<SceneControl>.Instance.SceneState(SCENE_STATE.lobby);
		}
	}
	public virtual void OnClickNoButton() {
			SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty
								 ,Util.Dial_Locale(LOCALE_INDEX.continue_giveup_game)
			                     , OnSelectGiveUp);	
	}
	
	private void OnClickButton(bool isContinue) {
		// The frame closes before the request is sent, and the game resumes only when the callback
		// runs.
		SingletoneMonobehaviour<UIManager>.Instance.CloseUi(this);

		if(isContinue) {
			QPacket pkt = new QPacket("continuePage", PACKET_TYPE.POST);
			pkt.Headers.Add("gamekey",UserDataManager.GameKey.Value);	
			SingletoneMonobehaviour<TestServer>.Instance.Send(pkt, Continue_Play_CallBack,false);
		} else {
			SingletoneMonobehaviour<EffectManager>.Instance.CreateGameOver();
		}
	}

	private void ContinueGame() {
		// Restarts the in-game background music before reviving the balls.
		Util.PlayBgm(GAME_UI_STATE.prefab_ui_ingame);
		InGameManager.Instance.ReviveAllBall(true);
	}
	private void Continue_Play_CallBack(object[] obj) {
		ContinueGame();
		InGameManager.Instance.SetStageMissionValue(StageMissionType.Continue, 1);
	}
	private void OnSelectGiveUp(int popupId, object value) {
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
		if((bool)value) {
			OnClickButton(false);
		}
	}
	protected override void OnEnable() {
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickNoButton;
	}
	
	protected override void OnDisable() {
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickNoButton;
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
