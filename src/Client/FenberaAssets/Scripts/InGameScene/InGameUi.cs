/*
 * Drives the in-game HUD for four party slots plus score, time, treasure and timed messages. Each
 * slot keeps a clamped skill gauge and a lock flag, which decide whether a tap fires
 * OnClickSkillEvent or swaps balls through InGameManager. The pause button and the back button
 * share one path that pauses InGameManager until the pause popup answers, and the back handler is
 * subscribed only while the frame is enabled. Update counts down the state message and skill
 * title, hiding each after two seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 인게임 UI (prefab_ui_ingame) : 파티 멤버 버튼 (스킬 / HP 게이지), 점수, 남은 시간, 보물, 상태 메세지, 일시정지
/// </summary>
public class InGameUi : BaseUIFrame
{
	private const int MEMBER_COUNT = 4;
	private const float MESSAGE_TIME = 2.0f;
	private const string PREFAB_DLG_PAUSE = "prefab_ui_dlg_pause";

	[SerializeField]
	private Button[] _memberButtons = new Button[MEMBER_COUNT];
	[SerializeField]
	private Image[] _memberIcons = new Image[MEMBER_COUNT];
	[SerializeField]
	private Image[] _skillGauges = new Image[MEMBER_COUNT];
	[SerializeField]
	private Image[] _hpGauges = new Image[MEMBER_COUNT];
	[SerializeField]
	private GameObject[] _lockIcons = new GameObject[MEMBER_COUNT];
	[SerializeField]
	private Transform[] _memberSkillButtonPos = new Transform[MEMBER_COUNT];
	[SerializeField]
	private Text _scoreLabel;
	[SerializeField]
	private ScoreGauge _scoreGauge;
	[SerializeField]
	private Text _timeLabel;
	[SerializeField]
	private Text _treasureCoinLabel;
	[SerializeField]
	private Text _stateMessageLabel;
	[SerializeField]
	private Text _skillTitleLabel;
	[SerializeField]
	private GameObject _resetButton;

	private float[] mSkillGauges = new float[MEMBER_COUNT];
	private bool[] mIsLockSkill = new bool[MEMBER_COUNT];
	private bool mIsPausePopup;
	private float mStateMessageTime;
	private float mSkillTitleTime;

	public event Action<int> OnClickSkillEvent;

	public Transform[] MemberSkillButtonPos
	{
		get { return _memberSkillButtonPos; }
	}

	public bool isPausePopup
	{
		get { return mIsPausePopup; }
	}

	#region Buttons
	// 게이지가 찬 멤버는 스킬, 아니면 볼 교체
	public void OnClickMemberButton(int index)
	{
		// Locked slots ignore taps entirely, even with a full gauge.
		if (mIsLockSkill[index])
		{
			return;
		}
		// A full gauge, 1 after clamping, fires the skill; anything lower swaps to that member's
		// ball.
		if (mSkillGauges[index] >= 1f)
		{
			Util.Invoke<int>(OnClickSkillEvent, index);
			if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
			{
				SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
			}
		}
		else
		{
			InGameManager.Instance.ChangeBall(index);
		}
	}

	public void OnClickPauseButton()
	{
		// Guards against opening a second pause popup while one is up.
		if (mIsPausePopup)
		{
			return;
		}
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
		mIsPausePopup = true;
		InGameManager.Instance.pauseGame = true;
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(PREFAB_DLG_PAUSE, OnSelectPause);
	}

	// 백 버튼 : 스테이지가 끝나지 않았으면 일시정지
	private void OnClickBackButton()
	{
		// Once the stage has finished, the back button does nothing.
		if (InGameManager.Instance.IsFinishStage)
		{
			return;
		}
		OnClickPauseButton();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Subscribed in OnEnable and removed in OnDisable so the static event doesn't call a
		// disabled or destroyed HUD.
		InputManager.OnClickBackButtonEvent += OnClickBackButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickBackButton;
	}

	private void OnSelectPause(int popupId, object isEscape)
	{
		mIsPausePopup = false;
		InGameManager.Instance.pauseGame = false;
		// The popup's result is cast to bool: true ends the run through
		// EffectManager.CreateGameOver, false just resumes.
		if ((bool)isEscape)
		{
			SingletoneMonobehaviour<EffectManager>.Instance.CreateGameOver();
		}
	}
	#endregion

	#region Party members
	public void SetSkillButton(int index, int ballId)
	{
		static_ball_item ballData = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(ballId);
		// An unknown ball id keeps the old icon but still unlocks the slot, shows the button and
		// fills HP.
		if (ballData != null)
		{
			_memberIcons[index].sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_THUMBNAIL, ballData.resource_name));
		}
		mIsLockSkill[index] = false;
		_lockIcons[index].SetActive(false);
		SetActiveSkillButton(index, true);
		SetHpGauge(index, 1f);
	}

	public void SetSkillButton(int index, bool isEnable)
	{
		// Only toggles interactable; visibility is handled by SetActiveSkillButton.
		_memberButtons[index].interactable = isEnable;
	}

	public void SetSkillButtonAll(bool isEnable)
	{
		for (int i = 0; i < _memberButtons.Length; i++)
		{
			SetSkillButton(i, isEnable);
		}
	}

	public void SetActiveSkillButton(int index, bool isActive)
	{
		_memberButtons[index].gameObject.SetActive(isActive);
	}

	public void SetLockSkillButton(int index, bool isLock)
	{
		mIsLockSkill[index] = isLock;
		_lockIcons[index].SetActive(isLock);
	}

	public float AddSkillGauge(int index, float value)
	{
		// Adds, then clamps: 0.8 plus 0.5 stores 1, and 1 is returned.
		SetSkillGauge(index, mSkillGauges[index] + value);
		return mSkillGauges[index];
	}

	public void SetSkillGauge(int index, float value)
	{
		// Clamped to 0..1, matching fillAmount's range and the full-gauge check in
		// OnClickMemberButton.
		mSkillGauges[index] = Mathf.Clamp01(value);
		_skillGauges[index].fillAmount = mSkillGauges[index];
	}

	public void ClearSkillGauge(int index)
	{
		SetSkillGauge(index, 0f);
	}

	public void ClearSkillGaugeAll()
	{
		for (int i = 0; i < mSkillGauges.Length; i++)
		{
			ClearSkillGauge(i);
		}
	}

	public void SetHpGauge(int index, float rate)
	{
		_hpGauges[index].fillAmount = Mathf.Clamp01(rate);
	}

	public void ClearHpGuage(int index)
	{
		SetHpGauge(index, 0f);
	}
	#endregion

	#region Score, time, treasure
	public void InitializeScoreUI(int stageId)
	{
		static_stage_item stageData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(stageId);
		// Three score thresholds from the stage table (low, mid, high), cast to ulong for the
		// gauge.
		_scoreGauge.Initialize(new ulong[] { (ulong)stageData.score_target_low, (ulong)stageData.score_target_mid, (ulong)stageData.score_target_high });
		_scoreGauge.SetScore(0);
		_scoreLabel.text = "0";
	}

	public void SetScoreAddition()
	{
		ulong score = InGameManager.Instance.GetScore();
		// "#,0" adds group separators: 1234567 shows as 1,234,567 under a culture that uses
		// commas.
		_scoreLabel.text = score.ToString("#,0");
		_scoreGauge.SetScore(score);
	}

	// 타임 보너스가 끝나면 -1
	public void SetTime(int remainSeconds)
	{
		// A negative value shows --:--; otherwise minutes and seconds, so 125 shows 02:05.
		_timeLabel.text = remainSeconds < 0 ? "--:--" : string.Format("{0:00}:{1:00}", remainSeconds / 60, remainSeconds % 60);
	}

	public void SetTreasureCoinCount(int count)
	{
		_treasureCoinLabel.text = count.ToString();
	}

	public void ActiveResetButton(bool isActive)
	{
		_resetButton.SetActive(isActive);
	}
	#endregion

	#region Messages
	public void AddStateMessage(string message)
	{
		_stateMessageLabel.text = message;
		_stateMessageLabel.gameObject.SetActive(true);
		// A new message restarts the full two-second timer even if one is already showing.
		mStateMessageTime = MESSAGE_TIME;
	}

	public void showSkilTitle(string title)
	{
		_skillTitleLabel.text = title;
		_skillTitleLabel.gameObject.SetActive(true);
		mSkillTitleTime = MESSAGE_TIME;
	}

	private void Update()
	{
		if (mStateMessageTime > 0f)
		{
			// When the countdown crosses zero the label hides; the timer then stays at or below
			// zero, so this block is skipped until the next message.
			mStateMessageTime -= Time.deltaTime;
			if (mStateMessageTime <= 0f)
			{
				_stateMessageLabel.gameObject.SetActive(false);
			}
		}
		if (mSkillTitleTime > 0f)
		{
			mSkillTitleTime -= Time.deltaTime;
			if (mSkillTitleTime <= 0f)
			{
				_skillTitleLabel.gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
