/*
 * Runs a scripted first-play tutorial and, once it is done, short one-screen tips for individual
 * features. Outside code polls BootTutorial, which picks the first unfinished TutorialPhase whose
 * scene, stage and wave conditions hold, sets mIsBoot and starts one Execute_ coroutine. That
 * coroutine pauses play, shows lines through the lazily created TutorialView and
 * TutorialController, and waits on Feedback or FeedbackFromMenu signals from other code. It then
 * marks its phase finished in mFlags and clears mIsBoot. Phase flags live only in memory: Awake
 * sets every one false, and CreateInstance rebuilds them from the step index that SetStepIndex
 * posts to the server. For an unfinished tutorial, CreateInstance also builds a mock account:
 * result pages for five stages, four tutorial monsters and a fixed helper ball.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialManager : SingletoneMonobehaviour<TutorialManager>
{
	//=========================================================================
	// Definition

	private const string MENU_NAME = "Menu_Tutorial";					 // 튜토리얼 메뉴 명
	/// <summary>
	/// Top-level PlayerPrefs key; the only PlayerPrefs access in this class is Index_Tutorial,
	/// which reads and writes KEY_INDEX instead.
	/// </summary>
	private const string KEY = "TTR";									 // 플레이어 프리팹 키 값
	private const string KEY_ENABLED = "Enabled";						 // 플레이어프리팹 서브 키 값
	/// <summary>
	/// Composite-format pattern that pads its argument to three digits, so a value of 7 formats as
	/// "Flag_007" and 12 as "Flag_012".
	/// </summary>
	private const string FORMAT_KEY_FLAG = "Flag_{0:000}";				 // 플레이어프리팹 서브 키 값
	/// <summary>
	/// PlayerPrefs key behind Index_Tutorial. Nothing under this key is synced with the server; the
	/// step index goes through UserDataManager instead.
	/// </summary>
	private const string KEY_INDEX = "TUTORIAL_INDEX";					 // 플레이어프리팹 서브 키 값
	private const string KEY_INDEX_STEP = "TUTORIAL_INDEX_STEP";		 // 플레이어프리팹 서브 키 값
	private const string RED = "#FF6565FF";								 // 빨간색
	// 몬스터 설정
	private const int HAPPYBOMB_LEFT = 1;
	private const int HAPPYBOMB_RIGHT = 2;
	private const int COOLPURINE = 3;
	private const int PURELAMIA = 4;
	private const int COEURLACE = 5;
	private const int GARGOYLEPRINCE = 6;
	private const int MANTICORE = 7;
	private const int VEXXOS = 8;
	/// <summary>
	/// Played in the home-screen phases of stages 2 to 5, just before or while the finger guide
	/// points at the quest button.
	/// </summary>
	private const SOUND_INDEX TUTORIAL_SE_QUEST_START = SOUND_INDEX.se_user_levelup;

    /// <summary>
    /// Menu name that the zone-list step of the stage 3, 4 and 5 quest selections waits for. A menu
    /// has to call FeedbackFromMenu with exactly this string to move those steps on; any other name
    /// is ignored.
    /// </summary>
    public const string FEEDBACK_FROM_SINGLE_QUEST = "FeedbackFromSingleQuest";

    // Ball Key 설정
    public const UInt64 BallKey_HappyBomb = 7199;		 // 해피봄 BallKey
	/// <summary>
	/// These keys identify the tutorial monsters in UserDataManager.MonsterInfos. CreateInstance
	/// adds the first three, CreateCoeurAceBallInfo uses the CoeurlAce key for the helper, and
	/// RemoveTutorialMonsters deletes all four. Each key has the same number as the matching ball
	/// id below.
	/// </summary>
	public const UInt64 BallKey_CoolPurine = 7299;	     // 쿨 푸린 BallKey
	public const UInt64 BallKey_PureLamia = 7399;		 // 퓨어 라미아 BallKey
	public const UInt64 BallKey_CoeurlAce = 7499;		 // 퀴어르 에이스 BallKey

	// Ball Id
	public const int BallId_HappyBomb = 7199;            // "해피봄"
	/// <summary>
	/// Ids are row keys for ball_master_DataTable and the id argument of MonsterInfo.
	/// GargoylePrince has an id here but no matching key or slot in mBallItems or mMonsterInfos.
	/// </summary>
	public const int BallId_CoolPurine = 7299;           // "쿨푸린"
	public const int BallId_PureLamia = 7399;			 // "퓨어"
	public const int BallId_CoeurlAce = 7499;			 // "쿼어르에이스"
	public const int BallId_GargoylePrince = 7699;	     // "가고일"

    /// <summary>튜토리얼 존 아이디. 튜토리얼 용으로 만들어진 테이블이 따로 없으니 백만대인 특이번호를 등록하여 명시적으로 튜토리얼용임을 표시해야 한다</summary>
    public const int TutorialZoneID = 1000000000;

    //=========================================================================
    // Variable

    private GameObject mTutorial = null;		// 튜토리얼 프리팹
	/// <summary>
	/// Created on the first SetQuestInfo call and reused after that. It carries stage, party index,
	/// zone and helper, and is handed to the party and helper menus. SetHelper writes into it, so
	/// SetQuestInfo must have run before SetHelper is called.
	/// </summary>
	private UiQuestInfo mQuestInfo;				// <-- 몬스터존 정보

	/// <summary>
	/// When false, IsFinish reports every phase as finished and BootTutorial starts nothing. Awake
	/// resets it to false; only SetEnabled turns it on.
	/// </summary>
	private bool mEnabled = false;					// 튜토리얼 진행여부
	/// <summary>
	/// Completion flag per TutorialPhase. Awake adds every enum value, so the indexers in
	/// SetFinish, IsFinish and IsFinishDirect never miss a key.
	/// </summary>
	[Serializable] private class FlagDictionary					// <-- 튜토리얼 플레그들
		: Dictionary<TutorialPhase, bool> { }
	private FlagDictionary mFlags = null;

    /// <summary>
    /// Cache of guide overlays (arrow, finger, swipe) keyed by full guide name. It lets CreateGuide
    /// move an open guide instead of opening a second copy. RemoveGuide hides every entry and
    /// empties the cache.
    /// </summary>
    [Serializable] private class GuideDictionary					// <-- 튜토리얼 안내시 출력할 UI들
        : Dictionary<string, Transform> { }
    private GuideDictionary mGuides = null;
	
	/// <summary>
	/// True from the moment BootTutorial starts a coroutine until that coroutine, or the welcome
	/// loading callback, clears it. While it is set, BootTutorial returns false, so only one phase
	/// runs at a time.
	/// </summary>
	private bool mIsBoot = false;				// 자동 발동 여부
	/// <summary>
	/// Set by Feedback and consumed by WaitFeedbackProcess. WaitFeedback clears it first, so a
	/// touch made before a wait starts never ends that wait.
	/// </summary>
	private bool mIsFeedback = false;			// 터치 여부
    /// <summary>
    /// Set by either FeedbackFromMenu overload. Both wait helpers clear it before they start
    /// polling.
    /// </summary>
    private bool mIsFeedbackFromMenu = false;   // 메뉴 신호 여부
    /// <summary>
    /// Set only by the private FeedbackFromTutorialManager and awaited by the public
    /// WaitFeedbackFromTutorialManager.
    /// </summary>
    private bool mIsFeedbackFromTutorialManager = false; // 튜토리얼매니저 신호 여부
	/// <summary>
	/// Name given by the last FeedbackFromMenu(string) call. The parameterless overload does not
	/// touch it; the named wait clears it after a match.
	/// </summary>
	private string mFeedbackMenuName = string.Empty;

	/// <summary>
	/// Both this and mTutorialView are filled by CreateInstance from components on the same prefab.
	/// Read them through the Instance properties so that the prefab gets created first.
	/// </summary>
	private TutorialController mTutorialController;		// 컨트롤러
	private TutorialView mTutorialView;					// 뷰

	// 튜토리얼에 쓰일 스테이지, 몬스터 정보
	private int[] mTutorialStageIDs = { 1, 2, 3, 4, 5 };
	/// <summary>
	/// Slots 0 to 3 hold HappyBomb, CoolPurine, PureLamia and CoeurlAce, the same order as
	/// mMonsterInfos. All slots stay null until CreateInstance runs for a user who has not finished
	/// the tutorial.
	/// </summary>
	private static_ball_item[] mBallItems = new static_ball_item[4];		// <-- 가상계정 몬스터 정보
	private MonsterInfo[] mMonsterInfos = new MonsterInfo[4];				// <-- 가상계정 몬스터 정보
	/// <summary>
	/// Slot i is the mock result for mTutorialStageIDs[i]; GetResultInfo maps a stage id to its
	/// slot.
	/// </summary>
	private gameEndPage[] mGameEndPage = new gameEndPage[5];				// <-- 가상계정 인게임 정보

	/// <summary>
	/// Parses a condition string into seven slots and checks each filled slot against the live
	/// scene, user, wave, stage and result state.
	/// </summary>
	private class cldCondition
	{
		/// <summary>
		/// Slot index is an endCondition value cast to int; -1 marks a slot with no requirement.
		/// </summary>
		private int[] mCondition = new int[7];

		public cldCondition()
		{
		}

		/// <summary>
		/// The input is colon-separated "index|value" pairs. For example "1|5:3|2" sets slot 1 to 5
		/// and slot 3 to 2 and leaves the other five at -1. A pair without '|' makes words[1] throw
		/// IndexOutOfRangeException.
		/// </summary>
		public void Parse(string iCondition)
		{
			string[] conditions = iCondition.Split(':');
			for (int i = 0; i < 7; ++i)
			{
				// Every slot is reset first, so a slot left out of the new string no longer keeps
				// a value from an earlier Parse.
				mCondition[i] = -1;
			}
			foreach(var value in conditions)
			{
				string[] words = value.Split('|');
				int index = Util.StringToint(words[0]);
				int condition = Util.StringToint(words[1]);

				// Pairs whose index is outside 0 to 6 are skipped. When the same index appears
				// twice, the later pair wins.
				if (-1 >= index || 7 <= index)
				{
					continue;
				}

				mCondition[index] = condition;
			}
		}

		/// <summary>
		/// All seven slots must pass. The loop stops at the first slot that fails, and a string
		/// that filled no slot yields true.
		/// </summary>
		public bool IsSuitable()
		{
			bool aIsSuitable = true;
			for (int i = 0; i < 7; ++i)
			{
				if (false == IsSuitable(i, mCondition[i]))
				{
					aIsSuitable = false;
					break;
				}
			}
			return aIsSuitable;
		}

		/// <summary>
		/// -1 always passes. An index that matches no case keeps the default true, so it never
		/// blocks.
		/// </summary>
		private bool IsSuitable(int iIndex, int iValue)
		{
			bool aIsSuitable = true;
			if (iValue == -1)
			{
				return aIsSuitable;
			}

			switch ((endCondition)iIndex)
			{
			case endCondition.SCENE_TYPE:
				Scene aScene = SceneManager.GetActiveScene();
				// mCondition[iIndex] holds the same number as iValue here, so the scene must have
				// exactly that build index.
				aIsSuitable = (aScene.buildIndex == mCondition[iIndex]);
				break;
			case endCondition.LEVEL:
				// Passes while the user level is at or below the value. With a value of 5, levels
				// 1 to 5 pass and level 6 fails.
				aIsSuitable = (iValue >= UserDataManager.Level.Value);
				break;
			case endCondition.WAVE_TYPE:
				{
					MonsterType type = InGameManager.Instance.StageMapController.CurrentWaveController.WaveType;
					aIsSuitable = (iValue == (int)type);
				}
				break;
			case endCondition.WAVE_INDEX:
				// The condition is 1-based and CurrentWaveIndex is 0-based: a value of 3 matches
				// wave index 2.
				aIsSuitable = ((iValue - 1) == InGameManager.Instance.StageMapController.CurrentWaveIndex);
				break;
			case endCondition.CLEAR_STAGE_INDEX:
				// Relies on UserDataManager.IsClearStage. CreateInstance feeds that store through
				// Add_Clear_StageInfo for every tutorial stage the step index already covers.
				aIsSuitable = Singletone<UserDataManager>.Instance.IsClearStage(iValue);
				break;
			case endCondition.PROGRESS_STAGE_INDEX:
				aIsSuitable = (iValue == InGameManager.Instance.CurrentStageId);
				break;
			case endCondition.IS_RESULT:
				// Fails while no Quest_Result instance exists; otherwise the result's State must
				// equal the value.
				aIsSuitable = ((null != Quest_Result.instance) && (iValue == Quest_Result.instance.State));
				break;
			}
			return aIsSuitable;
		}
	}

    //=========================================================================
    // Function
    //=========================================================================

	/// <summary>자동 발동 중인가?</summary>
	public bool IsBoot()
	{
		return mIsBoot;
	}

	/// <summary>튜토리얼 진행여부 설정</summary>
	public void SetEnabled(bool iIs)
	{
		mEnabled = iIs;
	}

	/// <summary>튜토리얼 진행여부</summary>
	public bool IsEnabled()
	{
		return mEnabled;
	}

	/// <summary>단계 완료 설정</summary>
	public void SetFinish(TutorialPhase iPhase, bool iIs)
	{
		// Changes only the in-memory flag. Progress is persisted only by the step index
		// (SetStepIndex), and CreateInstance turns that index back into flags.
		mFlags[iPhase] = iIs;
	}

	/// <summary>단계 완료 여부 (튜토리얼 비활성화시 항상 완료)</summary>
	public bool IsFinish(TutorialPhase iPhase)
	{
		// When the tutorial is disabled every phase counts as done. That is how BootTutorial and
		// outside callers skip tutorial behaviour without touching mFlags.
		return (false == IsEnabled()) || mFlags[iPhase];
	}

	/// <summary>단계 완료 여부 (플래그 직접)</summary>
	public bool IsFinishDirect(TutorialPhase iPhase)
	{
		// Reads the raw flag and ignores mEnabled, for callers that need the real state while the
		// tutorial is off.
		return mFlags[iPhase];
	}

	/// <summary>도우미 설정</summary>
	public void SetHelper(UInt64 iHelperUid, RBallInfo iBallInfo)
	{
		// Writes straight into mQuestInfo, which the helper and party menus receive in the stage 4
		// and 5 flows; it throws if SetQuestInfo has not yet created mQuestInfo.
		mQuestInfo.HelperUid = iHelperUid;
		mQuestInfo.HelperBallInfo = iBallInfo;
	}

	/// <summary>스테이지 아이디로 튜토리얼 스테이지 순번 찾기</summary>
	public int GetStageIndexFromStageID(int iStageID)
	{
		// Linear search over the five ids. With ids {1,2,3,4,5}, stage 3 gives index 2; an id not
		// in the list gives -1.
		for (int i = 0; i < mTutorialStageIDs.Length; ++i)
		{
			if (mTutorialStageIDs[i] == iStageID)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>가상계정 인게임 결과 정보</summary>
	public gameEndPage GetResultInfo(int iStageID)
	{
		int aIndex = GetStageIndexFromStageID(iStageID);
		// Returns null for any stage outside the tutorial list. Before CreateInstance has filled
		// mGameEndPage, even a match returns null, because the array starts with null entries.
		return (-1 != aIndex) ? mGameEndPage[aIndex] : null;
	}

	/// <summary>튜토리얼 스테이지 아이디</summary>
	public int GetTutorialStageId(int iIndex)
	{
		// No range check: an index outside 0 to 4 throws IndexOutOfRangeException.
		return mTutorialStageIDs[iIndex];
	}

	/// <summary>튜토리얼 단계 (WAVE_2 ~ STAGE_1_BOSS_AND_MIRACLE) 의 스테이지 아이디</summary>
	public int GetTutorialStageId(TutorialPhase iPhase)
	{
		// Subtracting two enum values gives their ordinal distance as an int. The phase passed in
		// must therefore lie within five positions of WAVE_2 in TutorialPhase, or the lookup above
		// throws.
		return GetTutorialStageId(iPhase - TutorialPhase.WAVE_2);
	}

	/// <summary>가상계정 몬스터 아이템 정보</summary>
	public static_ball_item GetBallItem(int iItemIndex)
	{
		// Null until CreateInstance builds the mock account, and it stays null for users whose
		// tutorial is already done.
		return mBallItems[iItemIndex];
	}

	/// <summary>가상계정 몬스터 정보</summary>
	public MonsterInfo GetMonsterInfo(int iInfoIndex)
	{
		// Same lifetime as GetBallItem. Slot 3 (CoeurlAce) is never added to the user's monsters
		// and is only read by CreateCoeurAceBallInfo.
		return mMonsterInfos[iInfoIndex];
	}

    /// <summary>인스턴스 뷰</summary>
    public TutorialView InstanceView
	{
		get
		{
			// The first read anywhere creates the prefab, and with it restores the phase flags and
			// builds the mock data in CreateInstance. If the prefab fails to load, this getter
			// returns null and the next read tries to create it again.
			if (null == mTutorialView)
			{
				CreateInstance();
			}
			return mTutorialView;
		}
		set
		{
			mTutorialView = value;
		}
	}

	/// <summary>인스턴스 컨트롤러</summary>
	public TutorialController InstanceController
	{
		get
		{
			// Shares the lazy creation with InstanceView: whichever of the two is read first runs
			// CreateInstance, which assigns both.
			if (null == mTutorialController)
			{
				CreateInstance();
			}
			return mTutorialController;
		}
		set
		{
			mTutorialController = value;
		}
	}

	/// <summary>터치 피드백 활성화</summary>
	public void Feedback()
	{
		// Touch signal; it only ends a wait that is already running, because WaitFeedback clears
		// the flag when a wait begins.
		mIsFeedback = true;
	}

    /// <summary>메뉴 피드백 활성화</summary>
    public void FeedbackFromMenu()
    {
        // Signal without a name: it ends WaitFeedbackFromMenu(), but not a named wait unless
        // mFeedbackMenuName already holds that name.
        mIsFeedbackFromMenu = true;
    }

    /// <summary>메뉴 피드백 활성화</summary>
    public void FeedbackFromMenu(string iMenuName)
    {
        // Sets the flag and the name together; a named wait needs both before it finishes.
        mIsFeedbackFromMenu = true;
        mFeedbackMenuName = iMenuName;
    }
    
    /// <summary>튜토리얼매니저 피드백 활성화</summary>
    void FeedbackFromTutorialManager()
    {
        // The only setter of mIsFeedbackFromTutorialManager; it is private, so the public wait
        // below ends only through code in this class.
        mIsFeedbackFromTutorialManager = true;
    }

    /// <summary>튜토리얼 부팅 가능한가?</summary>
    public bool BootTutorial()
	{
		// Three early exits in order: a global settings switch, the enabled flag, and a phase that
		// is already running.
		if( BumperSettings.GetInstance().DisableTutorial ) return false;
		if (false == IsEnabled()) { return false; }
		if (mIsBoot) { return false; }

		// Reactivates the prefab root if something deactivated it, so the view's children can show
		// again.
		if ((null != mTutorial) && (false == mTutorial.activeSelf))
		{
			mTutorial.SetActive(true);
        }
		// Reading InstanceView here creates the prefab on the very first call. CreateInstance then
		// rebuilds mFlags from the step index before any IsFinish check below, so a resumed user
		// skips phases they already passed.
		InstanceView.SetVisibleNone();

		SceneControl aSceneControl = SingletoneMonobehaviour<SceneControl>.Instance;

        if (false == Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            // WELCOME has its own if rather than heading the else-if chain. If it is unfinished
            // but sceneState is not 0, control falls through to the STAGE_1_WAVE_1 check below.
            if ((false == IsFinish(TutorialPhase.WELCOME)) && (0 == aSceneControl.sceneState))
            {
                mIsBoot = true;
                StartCoroutine(Execute_Welcome());
                return true;
            }

            // Before the tutorial is done, only one branch of this chain is ever tested: the first
            // unfinished phase. If its scene or wave check fails, the method returns false, even
            // when a later phase would match.
            if (false == IsFinish(TutorialPhase.STAGE_1_WAVE_1))
            {
                // Each in-game phase needs sceneState 2 plus a specific tutorial stage id and
                // 0-based wave index; stage 1 is mTutorialStageIDs[0].
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    if (aStageMap.StageId == mTutorialStageIDs[0] && 0 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage1_Wave1());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_1_WAVE_2))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    // Waits until at least one monster of wave index 1 has died. With 4 monsters
                    // in monsterList, 4 living returns false and 3 living lets the phase start.
                    if (aWaveController.GetLivingMonstersCount() >= aWaveController.monsterList.Count)
                    {
                        return false;
                    }
                    if (aStageMap.StageId == mTutorialStageIDs[0] && 1 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage1_Wave2());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_1_WAVE_3))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    if (aStageMap.StageId == mTutorialStageIDs[0] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage1_Wave3());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_1_WAVE_3_KILLED_BOSS))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    // Boss-kill phases start only when no monster in the wave is alive; any
                    // survivor returns false so the check repeats on a later poll.
                    if (0 < aWaveController.GetLivingMonstersCount())
                    {
                        return false;
                    }
                    if (aStageMap.StageId == mTutorialStageIDs[0] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage1_Wave3_Killied_Boss());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_1_RESULT))
            {
                // The result phases key on GetHomeSceneState values 17 and 18 rather than
                // sceneState.
                if (17 == aSceneControl.GetHomeSceneState())
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage1_Result());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_1_RESULT_RANK_UP))
            {
                if (18 == aSceneControl.GetHomeSceneState())
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage1_Result_RankUp());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_2_HOME))
            {
                // Home-screen phases accept sceneState 0 or 1 and check nothing else, so they
                // start on the first poll after the previous phase is finished.
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage2_Home());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_2_QUEST_SELECT))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage2_QuestSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_2_WAVE_1))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    if (aStageMap.StageId == mTutorialStageIDs[1] && 0 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage2_Wave1());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_2_WAVE_3))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    if (aStageMap.StageId == mTutorialStageIDs[1] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage2_Wave3());
                        return true;
                    }
                }
            }

            else if (false == IsFinish(TutorialPhase.STAGE_2_WAVE_3_KILLED_BOSS))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    if (0 < aWaveController.GetLivingMonstersCount())
                    {
                        return false;
                    }
                    if (aStageMap.StageId == mTutorialStageIDs[1] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage2_Wave3_Killied_Boss());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_2_END_HOME))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage2_End_Home());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.PRESENT_BOX))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Present_Box());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_3_HOME))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage3_Home());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_3_QUEST_SELECT))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage3_QuestSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_3_WAVE_1))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    if (aStageMap.StageId == mTutorialStageIDs[2] && 0 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage3_Wave1());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_3_WAVE_3_KILLED_BOSS))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    if (0 < aWaveController.GetLivingMonstersCount())
                    {
                        return false;
                    }
                    if (aStageMap.StageId == mTutorialStageIDs[2] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage3_Wave3_Killed_Boss());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_HOME))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage4_Home());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_QUEST_SELECT))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage4_QuestSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_HELPER_SELECT))
            {
                // Helper selection for stages 4 and 5 keys on home scene state 16.
                if (16 == aSceneControl.GetHomeSceneState())
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage4_HelperSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_WAVE_1))
            {
                // Unlike the other wave phases, this one and STAGE_5_WAVE_1 check no stage id or
                // wave index, only sceneState 2.
                if (2 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage4_Wave1());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_WAVE_3))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    if (aStageMap.StageId == mTutorialStageIDs[3] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage4_Wave3());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_4_WAVE_3_KILLED_BOSS))
            {
                if (2 == aSceneControl.sceneState)
                {
                    StageMapController aStageMap = InGameManager.Instance.StageMapController;
                    WaveController aWaveController = aStageMap.CurrentWaveController;
                    if (0 < aWaveController.GetLivingMonstersCount())
                    {
                        return false;
                    }
                    if (aStageMap.StageId == mTutorialStageIDs[3] && 2 == aStageMap.CurrentWaveIndex)
                    {
                        mIsBoot = true;
                        StartCoroutine(Execute_Stage4_Wave3_Killed_Boss());
                        return true;
                    }
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_5_HOME))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage5_Home());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_5_QUEST_SELECT))
            {
                if (1 == aSceneControl.sceneState || 0 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage5_QuestSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_5_HELPER_SELECT))
            {
                if (16 == aSceneControl.GetHomeSceneState())
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage5_HelperSelect());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_5_WAVE_1))
            {
                if (2 == aSceneControl.sceneState)
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage5_Wave1());
                    return true;
                }
            }
            else if (false == IsFinish(TutorialPhase.STAGE_5_WAVE_1_KILLED_BOSS))
            {
                // The stage 5 epilogue starts on home scene state 17, the same value that starts
                // STAGE_1_RESULT earlier in the chain.
                if (17 == aSceneControl.GetHomeSceneState())
                {
                    mIsBoot = true;
                    StartCoroutine(Execute_Stage5_Wave1_Killed_Boss());
                    return true;
                }
            }
        }
        else
        {
            // After the tutorial, each feature tip is an independent if. The first unfinished tip
            // whose home scene state (9 to 15) matches the current one starts.
            if ((false == IsFinish(TutorialPhase.MISSION)) && (9 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_Mission());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.GACHA)) && (10 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_Gacha());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.GB_SHOP)) && (11 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_GBShop());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.DECK_EDIT)) && (12 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_DeckEdit());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.EQUIPMENT)) && (13 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_Equipment());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.BALL_DETAIL)) && (14 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_BallDetail());
                return true;
            }
            if ((false == IsFinish(TutorialPhase.V_BOOSTER)) && (15 == aSceneControl.GetHomeSceneState()))
            {
                mIsBoot = true;
                StartCoroutine(Execute_VBooster());
                return true;
            }
        }

        // Reached when no phase matched; mIsBoot stays false, so the next poll tests the
        // conditions again.
        return false;
	}

	/// <summary>버튼 비활성화</summary>
	public static void SetButtons<T_TYPE>(T_TYPE[] iComponents, bool iIs)
		where T_TYPE : Component
	{
		// Applies the Component overload to each element; null elements are skipped there.
		foreach (T_TYPE aComponent in iComponents)
		{
			TutorialManager.SetButtons(aComponent, iIs);
		}
	}

	/// <summary>버튼 비활성화</summary>
	public static void SetButtons(Component iComponent, bool iIs)
	{
		// A null component is ignored rather than dereferenced.
		if (null != iComponent)
		{
			TutorialManager.SetButtons(iComponent.gameObject, iIs);
		}
	}

	/// <summary>버튼 비활성화</summary>
	public static void SetButtons(GameObject iObject, bool iIs)
	{
		// The true argument includes inactive descendants, so buttons under hidden objects change
		// state too and keep it when they are shown.
		foreach (Button aButton in iObject.GetComponentsInChildren<Button>(true))
		{
			aButton.interactable = iIs;
		}
	}

	/// <summary>특정 이름 버튼 비활성화</summary>
	public static void SetGroup(Component iComponent, string iName, bool iIs)
	{
		SetGroup(iComponent.gameObject, iName, iIs);
	}

	/// <summary>특정 이름 버튼 비활성화</summary>
	public static void SetGroup(GameObject iObject, string iName, bool iIs)
	{
		// The name search uses GetComponentsInChildren without includeInactive, so it sees only
		// active objects, the root included. Every active match is passed on, and the button
		// change then reaches its inactive children as well.
		foreach (Transform aTransform in iObject.GetComponentsInChildren<Transform>())
		{
			if (aTransform.name == iName)
			{
				TutorialManager.SetButtons(aTransform, iIs);
			}
		}
	}
	
	/// <summary>자식(Transform) 찾기</summary>
	public static Transform GetTransform(Component iComponent, string iName)
	{
		return GetTransform(iComponent.gameObject, iName);
	}

	/// <summary>자식(Transform) 찾기</summary>
	public static Transform GetTransform(GameObject iObject, string iName)
	{
		// Returns the first active Transform with that name in Unity's hierarchy order, the root
		// included, or null when none matches.
		foreach (Transform aTransform in iObject.GetComponentsInChildren<Transform>())
		{
			if (aTransform.name == iName)
			{
				return aTransform;
			}
		}
		return null;
	}

	/// <summary>화살표, 손가락 가이드 만들기</summary>
	public void CreateArrow(Vector3 iPosition, string iSuffix)
	{
		// The suffix picks the prefab, for example "UP" gives "Arrow_UP"; CreateFinger with "Tap"
		// opens "Finger_Tap".
		CreateGuide(iPosition, "Arrow_" + iSuffix);
	}
	public Transform CreateFinger(Vector3 iPosition, string iSuffix, Transform iParent = null)
	{
		// Returns the guide Transform so that callers can reparent it, as the stamina guide in
		// Execute_Stage2_QuestSelect does.
		return CreateGuide(iPosition, "Finger_" + iSuffix, iParent);
	}
	public void CreateSwipeFlatGuide(Vector3 iPosition)
	{
		CreateGuide(iPosition, "Finger_Swip_Side");
	}

	/// <summary>가이드 만들기</summary>
	private Transform CreateGuide(Vector3 iPosition, string iName, Transform iParent = null)
	{
		// A missing name is first added with a null value, so the lookup below always finds the
		// key and the null branch opens the guide.
		if (false == mGuides.ContainsKey(iName))
		{
			mGuides.Add(iName, null);
		}

		Transform aTransform = mGuides[iName];
		if (null == aTransform)
		{
            // Guides are prefabs under Prefab/Ui/ETC named after the guide, opened through
            // UIManager; the returned frame's transform is cached for reuse.
            BaseUIFrame aUi = SingletoneMonobehaviour<UIManager>.Instance.OpenUi("Prefab/Ui/ETC/" + iName + ".prefab");
            aTransform = aUi.transform;
            mGuides[iName] = aTransform;
		}

		if (null != iParent)
		{
			// Reparenting happens before positioning; the position below is a world position, so
			// the guide lands on the target whatever its new parent is.
			aTransform.parent = iParent;
		}

		aTransform.position = iPosition;
        // Moves the guide to the end of its sibling list, so it draws above the other UI under the
        // same parent.
        aTransform.SetAsLastSibling();

		return aTransform;
	}

	/// <summary>모든 가이드 숨기고 목록 비우기</summary>
	private void RemoveGuide()
	{
        // Guides are hidden, not destroyed; the cache is then cleared, so the next CreateGuide of
        // the same name calls OpenUi again instead of reactivating the hidden object.
        foreach (Transform aTransform in mGuides.Values)
		{
			if (null == aTransform)
			{
				continue;
			}
            aTransform.gameObject.SetActive(false);
		}
		mGuides.Clear();
	}

	/// <summary>어웨익</summary>
	protected override void Awake()
	{
		// The base call must come first for the singleton registration; the fields after it are
		// reset on every Awake.
		base.Awake();
		mEnabled = false;
		mFlags = new FlagDictionary();
        mGuides = new GuideDictionary();

        mIsBoot = false;
		mIsFeedback = false;
        mIsFeedbackFromMenu = false;
        mFeedbackMenuName = string.Empty;

        // One false entry per enum value; this is why the flag indexers can never throw
        // KeyNotFoundException.
        foreach (TutorialPhase aPhase in Enum.GetValues(typeof(TutorialPhase)))
		{
			mFlags.Add(aPhase, false);
		}
	}

    public void RemoveTutorialMonsters()
    {
        // Each key is removed only if it is present, so calling this twice, or for a user who
        // never received the mock monsters, does nothing.
        if (UserDataManager.MonsterInfos.GetData(TutorialManager.BallKey_HappyBomb) != null)
        {
            UserDataManager.MonsterInfos.Remove(TutorialManager.BallKey_HappyBomb);
        }
        if (UserDataManager.MonsterInfos.GetData(TutorialManager.BallKey_CoolPurine) != null)
        {
            UserDataManager.MonsterInfos.Remove(TutorialManager.BallKey_CoolPurine);
        }
        if (UserDataManager.MonsterInfos.GetData(TutorialManager.BallKey_PureLamia) != null)
        {
            UserDataManager.MonsterInfos.Remove(TutorialManager.BallKey_PureLamia);
        }
        if (UserDataManager.MonsterInfos.GetData(TutorialManager.BallKey_CoeurlAce) != null)
        {
            UserDataManager.MonsterInfos.Remove(TutorialManager.BallKey_CoeurlAce);
        }
    }

	/// <summary>인스턴스 만들기</summary>
	private void CreateInstance()
	{
		GameObject aTutorial;
		// The path is "Prefab/Ui/ETC/Menu_Tutorial.prefab". If TryCreate fails, the method returns
		// without assigning the view or controller, and the next Instance read retries.
		string aPrefabPath = string.Format("{0}{1}.prefab", "Prefab/Ui/ETC/", MENU_NAME);
		if (false == ResourceManager.Instance.TryCreate(aPrefabPath, out aTutorial)) { return; }

		TutorialView aView = aTutorial.GetComponent<TutorialView>();
		if (null != aView)
		{
			// Assigning through the setters stores the fields without re-entering CreateInstance,
			// since only the getters create.
			InstanceView = aView;
		}

		TutorialController aController = aTutorial.GetComponent<TutorialController>();
		if (null != aController)
		{
			InstanceController = aController;
		}

		// 부모 설정
		aTutorial.transform.parent = SingletoneMonobehaviour<UIManager>.Instance.PopUpLayer;
		// The prefab is parented to the UI manager's popup layer and centred, then stretched to
		// the layer's size below.
		aTutorial.transform.localPosition = Vector3.zero;

		// 사이즈 설정
		RectTransform aMyTransform = aTutorial.GetComponent<RectTransform>();
		RectTransform aParentTransform = aTutorial.transform.parent.GetComponent<RectTransform>();
		// Copying sizeDelta makes the overlay the same size as the popup layer, so its background
		// covers the whole screen area.
		aMyTransform.sizeDelta = aParentTransform.sizeDelta;
		mTutorial = aTutorial;

		// Starts with nothing shown; each Execute_ coroutine sets the background colour and
		// messages it needs.
		InstanceView.SetVisibleNone();

        // 튜토리얼 모두 진행했을 경우 이하의 절차는 스킵한다
        if (Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            // A user who has finished the tutorial gets the mock monsters removed. The method
            // returns before building any mock data or restoring flags, so GetBallItem,
            // GetMonsterInfo and GetResultInfo return null afterwards.
            RemoveTutorialMonsters();
            return;
        }

		// 인게임 데이터
		for (int i = 0; i < mGameEndPage.Length; ++i)
		{
			// Fresh page objects; the per-stage setup below relies on these existing.
			mGameEndPage[i] = new gameEndPage();
		}

		// <-- 스테이지, 스테이지 보상
		stage_master_DataTable aTDT = Singletone<DataTableManager>.Instance.stage_master_DataTable;
		static_stage_reward aReward_DT = Singletone<DataTableManager>.Instance.stage_reward_table_DataTable;

		// <-- 유저 레벨, 경험치 정보
		int aUserExp = UserDataManager.Exp.Value;

		// For each tutorial stage, user_exp becomes the amount of a reward with cost type 11 plus
		// the user's current exp. With a reward of 30 and current exp 120, the page shows 150. If
		// two such rewards exist, the later one replaces the earlier instead of adding to it.
		for (int i = 0; i < mTutorialStageIDs.Length; ++i)
		{
			// Assumes every tutorial stage id exists in stage_master_DataTable; reward ids that
			// are missing from the reward table are skipped below.
			static_stage_item aStage = aTDT.GetData(mTutorialStageIDs[i]);

			// <-- 스테이지 보상 정보 설정
			List<int> aRewardIDList = aStage.reward_id_list;
			foreach (int aRewardID in aRewardIDList)
			{
				static_stage_reward_item aRewardItem = aReward_DT.GetData(aRewardID);
				if (null == aRewardItem)
				{
					continue;
				}
				switch (aRewardItem.cost_type)
				{
				case 11:
					mGameEndPage[i].user_exp = aRewardItem.cost_amount;
					break;
				}
			}

			// <-- 경험치 환산
			mGameEndPage[i].user_exp += aUserExp;
		}
		// Each page gets a fixed user level of 2, empty reward lists and three ball entries at
		// level 70. Only the exp differs per stage, giving each result screen its own exp state.
		mGameEndPage[0].stage_id = mTutorialStageIDs[0];
		mGameEndPage[0].user_level = 2;
		// Ball exp comes from the exp table for the arguments (4, 70). The same lookup gives
		// CoolPurine's exp on page 1 and HappyBomb's on pages 2 to 4.
		mGameEndPage[0].ball_exp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, 70);		// <-- 다음 레벨까지 70%
		mGameEndPage[0].achieve_reward = new List<RReward>();
		mGameEndPage[0].bonus_reward = new List<RReward>();
		mGameEndPage[0].drop_reward = new List<RReward>();
		mGameEndPage[0].slot_reward = new List<RReward>();
		mGameEndPage[0].result_reward = new List<RReward>();
		mGameEndPage[0].result_reward = new List<RReward>();
		mGameEndPage[0].ball_info = new List<RBallExp>();
		mGameEndPage[0].ball_info.AddRange(new RBallExp[] {
			new RBallExp { key = BallKey_HappyBomb, level = 70, exp = 0 },					// <-- 해피봄 - 경험치 0%
			new RBallExp { key = BallKey_CoolPurine, level = 70, exp = 0 },					// <-- 쿨푸린 - 경험치 0%
			new RBallExp { key = BallKey_PureLamia, level = 70, exp = 0 }					// <-- 퓨어라미아 - 경험치 0%
		});
		// Stage info starts uncleared: high score 0 and every star string "n". The step-index
		// block below raises high_score and records the stage as cleared once the user has passed
		// it.
		mGameEndPage[0].stage_info = new RStage_Result_Info();
		RStage_Result_Info aStageInfo_0 = mGameEndPage[0].stage_info;
		aStageInfo_0.stage_id = mGameEndPage[0].stage_id;
		aStageInfo_0.stage_type = 0;
		aStageInfo_0.high_score = 0;
		aStageInfo_0.create_date = DateTime.Now;
		aStageInfo_0.new_star1 = "n";
		aStageInfo_0.new_star2 = "n";
		aStageInfo_0.new_star3 = "n";
		aStageInfo_0.star1 = "n";
		aStageInfo_0.star2 = "n";
		aStageInfo_0.star3 = "n";
		mGameEndPage[0].stage_info = aStageInfo_0;

		// Stage 2 page: same shape as page 0, but CoolPurine carries the table exp and there is no
		// ball_exp field.
		mGameEndPage[1].stage_id = mTutorialStageIDs[1];
		mGameEndPage[1].user_level = 2;
		mGameEndPage[1].achieve_reward = new List<RReward>();
		mGameEndPage[1].bonus_reward = new List<RReward>();
		mGameEndPage[1].drop_reward = new List<RReward>();
		mGameEndPage[1].slot_reward = new List<RReward>();
		mGameEndPage[1].result_reward = new List<RReward>();
		mGameEndPage[1].result_reward = new List<RReward>();
		mGameEndPage[1].ball_info = new List<RBallExp>();
		mGameEndPage[1].ball_info.AddRange(new RBallExp[] {
			new RBallExp { key = BallKey_HappyBomb, level = 70, exp = 0 },					// <-- 해피봄 - 경험치 0%
			new RBallExp { key = BallKey_CoolPurine, level = 70, exp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, 70) },	// <-- 쿨푸린 - 경험치 70%
			new RBallExp { key = BallKey_PureLamia, level = 70, exp = 0 }					// <-- 퓨어라미아 - 경험치 0%
		});
		mGameEndPage[1].stage_info = new RStage_Result_Info();
		RStage_Result_Info aStageInfo_1 = mGameEndPage[1].stage_info;
		aStageInfo_1.stage_id = mGameEndPage[1].stage_id;
		aStageInfo_1.stage_type = 0;
		aStageInfo_1.high_score = 0;
		aStageInfo_1.create_date = DateTime.Now;
		aStageInfo_1.new_star1 = "n";
		aStageInfo_1.new_star2 = "n";
		aStageInfo_1.new_star3 = "n";
		aStageInfo_1.star1 = "n";
		aStageInfo_1.star2 = "n";
		aStageInfo_1.star3 = "n";
		mGameEndPage[1].stage_info = aStageInfo_1;

		// Pages 2, 3 and 4 share one layout, with HappyBomb carrying the table exp.
		mGameEndPage[2].stage_id = mTutorialStageIDs[2];
		mGameEndPage[2].user_level = 2;
		mGameEndPage[2].achieve_reward = new List<RReward>();
		mGameEndPage[2].bonus_reward = new List<RReward>();
		mGameEndPage[2].drop_reward = new List<RReward>();
		mGameEndPage[2].slot_reward = new List<RReward>();
		mGameEndPage[2].result_reward = new List<RReward>();
		mGameEndPage[2].result_reward = new List<RReward>();
		mGameEndPage[2].ball_info = new List<RBallExp>();
		mGameEndPage[2].ball_info.AddRange(new RBallExp[] {
			new RBallExp { key = BallKey_HappyBomb, level = 70, exp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, 70) },	// <-- 해피봄 - 경험치 70%
			new RBallExp { key = BallKey_CoolPurine, level = 70, exp = 0 },					// <-- 쿨푸린 - 경험치 0%
			new RBallExp { key = BallKey_PureLamia, level = 70, exp = 0 }					// <-- 퓨어라미아 - 경험치 0%
		});
		mGameEndPage[2].stage_info = new RStage_Result_Info();
		RStage_Result_Info aStageInfo_2 = mGameEndPage[2].stage_info;
		aStageInfo_2.stage_id = mGameEndPage[2].stage_id;
		aStageInfo_2.stage_type = 0;
		aStageInfo_2.high_score = 0;
		aStageInfo_2.create_date = DateTime.Now;
		aStageInfo_2.new_star1 = "n";
		aStageInfo_2.new_star2 = "n";
		aStageInfo_2.new_star3 = "n";
		aStageInfo_2.star1 = "n";
		aStageInfo_2.star2 = "n";
		aStageInfo_2.star3 = "n";
		mGameEndPage[2].stage_info = aStageInfo_2;

		mGameEndPage[3].stage_id = mTutorialStageIDs[3];
		mGameEndPage[3].user_level = 2;
		mGameEndPage[3].achieve_reward = new List<RReward>();
		mGameEndPage[3].bonus_reward = new List<RReward>();
		mGameEndPage[3].drop_reward = new List<RReward>();
		mGameEndPage[3].slot_reward = new List<RReward>();
		mGameEndPage[3].result_reward = new List<RReward>();
		mGameEndPage[3].result_reward = new List<RReward>();
		mGameEndPage[3].ball_info = new List<RBallExp>();
		mGameEndPage[3].ball_info.AddRange(new RBallExp[] {
			new RBallExp { key = BallKey_HappyBomb, level = 70, exp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, 70) },	// <-- 해피봄 - 경험치 70%
			new RBallExp { key = BallKey_CoolPurine, level = 70, exp = 0 },					// <-- 쿨푸린 - 경험치 0%
			new RBallExp { key = BallKey_PureLamia, level = 70, exp = 0 }					// <-- 퓨어라미아 - 경험치 0%
		});
		mGameEndPage[3].stage_info = new RStage_Result_Info();
		RStage_Result_Info aStageInfo_3 = mGameEndPage[3].stage_info;
		aStageInfo_3.stage_id = mGameEndPage[3].stage_id;
		aStageInfo_3.stage_type = 0;
		aStageInfo_3.high_score = 0;
		aStageInfo_3.create_date = DateTime.Now;
		aStageInfo_3.new_star1 = "n";
		aStageInfo_3.new_star2 = "n";
		aStageInfo_3.new_star3 = "n";
		aStageInfo_3.star1 = "n";
		aStageInfo_3.star2 = "n";
		aStageInfo_3.star3 = "n";
		mGameEndPage[3].stage_info = aStageInfo_3;

		mGameEndPage[4].stage_id = mTutorialStageIDs[4];
		mGameEndPage[4].user_level = 2;
		mGameEndPage[4].achieve_reward = new List<RReward>();
		mGameEndPage[4].bonus_reward = new List<RReward>();
		mGameEndPage[4].drop_reward = new List<RReward>();
		mGameEndPage[4].slot_reward = new List<RReward>();
		mGameEndPage[4].result_reward = new List<RReward>();
		mGameEndPage[4].result_reward = new List<RReward>();
		mGameEndPage[4].ball_info = new List<RBallExp>();
		mGameEndPage[4].ball_info.AddRange(new RBallExp[] {
			new RBallExp { key = BallKey_HappyBomb, level = 70, exp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, 70) },	// <-- 해피봄 - 경험치 70%
			new RBallExp { key = BallKey_CoolPurine, level = 70, exp = 0 },					// <-- 쿨푸린 - 경험치 0%
			new RBallExp { key = BallKey_PureLamia, level = 70, exp = 0 }					// <-- 퓨어라미아 - 경험치 0%
		});
		mGameEndPage[4].stage_info = new RStage_Result_Info();
		RStage_Result_Info aStageInfo_4 = mGameEndPage[4].stage_info;
		aStageInfo_4.stage_id = mGameEndPage[4].stage_id;
		aStageInfo_4.stage_type = 0;
		aStageInfo_4.high_score = 0;
		aStageInfo_4.create_date = DateTime.Now;
		aStageInfo_4.new_star1 = "n";
		aStageInfo_4.new_star2 = "n";
		aStageInfo_4.new_star3 = "n";
		aStageInfo_4.star1 = "n";
		aStageInfo_4.star2 = "n";
		aStageInfo_4.star3 = "n";
		mGameEndPage[4].stage_info = aStageInfo_4;

		// --> 가상계정 몬스터 정보 설정 <--
		// 몬스터 정보 설정
		for (int i = 0; i < mBallItems.Length; ++i)
		{
			mBallItems[i] = new static_ball_item();
		}
		// The table rows replace the placeholder items created just above; slot order follows the
		// key and id constants.
		mBallItems[0] = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(BallId_HappyBomb);
		mBallItems[1] = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(BallId_CoolPurine);
		mBallItems[2] = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(BallId_PureLamia);
		mBallItems[3] = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(BallId_CoeurlAce);

		// Each MonsterInfo uses the same number as key and id; the level and exp are set in the
		// next loop.
		mMonsterInfos[0] = new MonsterInfo(BallKey_HappyBomb, BallId_HappyBomb, 0, false);
		mMonsterInfos[1] = new MonsterInfo(BallKey_CoolPurine, BallId_CoolPurine, 0, false);
		mMonsterInfos[2] = new MonsterInfo(BallKey_PureLamia, BallId_PureLamia, 0, false);
		mMonsterInfos[3] = new MonsterInfo(BallKey_CoeurlAce, BallId_CoeurlAce, 0, false);

		for (int i = 0; i < mMonsterInfos.Length; ++i)
		{
			int aExp = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Exp(4, mBallItems[i].max_level);
			// Every tutorial monster starts at its table max_level with 0 exp.
			mMonsterInfos[i].Set_Level_N_Exp(mBallItems[i].max_level, 0);
		}

		for (int i = 0; i < (mMonsterInfos.Length - 1); ++i)			// <-- 쿼어르에이스를 제외한 나머지 저장
		{
			// Monsters already in the user's collection are skipped, so running this again after a
			// restart adds no duplicates.
			if (null != UserDataManager.MonsterInfos.GetData(mMonsterInfos[i].Key))
			{
				continue;
			}
			UserDataManager.MonsterInfos.Add(mMonsterInfos[i]);
		}

		// The step index sets flags cumulatively. For example, step 4 marks WELCOME through
		// PRESENT_BOX finished and records stages 1 and 2 as cleared with high scores 1000 and
		// 2000, so BootTutorial next looks at STAGE_3_HOME. Steps 7 to 11 change nothing beyond
		// step 6; step 12 or higher also covers stage 5.
		UserDataManager aUserData = Singletone<UserDataManager>.Instance;
		// Set TutorialFinish
		if (2 <= Index_Step)
		{
			// Step 2 is what Execute_Stage1_Result_RankUp sends through SetStepIndex; the later
			// blocks match steps 3, 4, 5 and 6 sent at the end of the stage 2 boss, present box,
			// stage 3 boss and stage 4 boss phases.
			SetFinish(TutorialPhase.WELCOME, true);
			SetFinish(TutorialPhase.STAGE_1_WAVE_1, true);
			SetFinish(TutorialPhase.STAGE_1_WAVE_2, true);
			SetFinish(TutorialPhase.STAGE_1_WAVE_3, true);
            SetFinish(TutorialPhase.STAGE_1_WAVE_3_KILLED_BOSS, true);
            SetFinish(TutorialPhase.STAGE_1_RESULT, true);
            SetFinish(TutorialPhase.STAGE_1_RESULT_RANK_UP, true);
			mGameEndPage[0].stage_info.high_score = 1000;
            // Registers the mock stage result as a clear in UserDataManager, which cldCondition's
            // CLEAR_STAGE_INDEX check reads.
            aUserData.Add_Clear_StageInfo(mGameEndPage[0].stage_info);
		}
		if (3 <= Index_Step)
		{
			SetFinish(TutorialPhase.STAGE_2_HOME, true);
			SetFinish(TutorialPhase.STAGE_2_QUEST_SELECT, true);
			SetFinish(TutorialPhase.STAGE_2_WAVE_1, true);
            // SLOT_START has no branch in BootTutorial; it is finished here and in
            // Execute_Stage2_Wave1.
            SetFinish(TutorialPhase.SLOT_START, true);
            SetFinish(TutorialPhase.STAGE_2_WAVE_3, true);
            SetFinish(TutorialPhase.STAGE_2_WAVE_3_KILLED_BOSS, true);
			mGameEndPage[1].stage_info.high_score = 2000;
            aUserData.Add_Clear_StageInfo(mGameEndPage[1].stage_info);
		}
		if (4 <= Index_Step)
		{
			SetFinish(TutorialPhase.STAGE_2_END_HOME, true);
			SetFinish(TutorialPhase.PRESENT_BOX, true);
		}
		if (5 <= Index_Step)
		{
			SetFinish(TutorialPhase.STAGE_3_HOME, true);
			SetFinish(TutorialPhase.STAGE_3_QUEST_SELECT, true);
			SetFinish(TutorialPhase.STAGE_3_WAVE_1, true);
            SetFinish(TutorialPhase.STAGE_3_WAVE_3_KILLED_BOSS, true);
			mGameEndPage[2].stage_info.high_score = 3000;
            aUserData.Add_Clear_StageInfo(mGameEndPage[2].stage_info);
		}
		if (6 <= Index_Step)
		{
			SetFinish(TutorialPhase.STAGE_4_HOME, true);
			SetFinish(TutorialPhase.STAGE_4_QUEST_SELECT, true);
			SetFinish(TutorialPhase.STAGE_4_HELPER_SELECT, true);
			SetFinish(TutorialPhase.STAGE_4_WAVE_1, true);
			SetFinish(TutorialPhase.STAGE_4_WAVE_3, true);
			SetFinish(TutorialPhase.STAGE_4_WAVE_3_KILLED_BOSS, true);
			mGameEndPage[3].stage_info.high_score = 4000;
            aUserData.Add_Clear_StageInfo(mGameEndPage[3].stage_info);
		}
		if (12 <= Index_Step)
		{
			SetFinish(TutorialPhase.STAGE_5_HOME, true);
			SetFinish(TutorialPhase.STAGE_5_QUEST_SELECT, true);
			SetFinish(TutorialPhase.STAGE_5_HELPER_SELECT, true);
			SetFinish(TutorialPhase.STAGE_5_WAVE_1, true);
			SetFinish(TutorialPhase.STAGE_5_WAVE_1_KILLED_BOSS, true);
			mGameEndPage[4].stage_info.high_score = 5000;
            aUserData.Add_Clear_StageInfo(mGameEndPage[4].stage_info);
		}
	}

	private IEnumerator Execute_Welcome()
	{
		// Fades the overlay to black first; the loop waits frame by frame until the fade reports
		// done.
		ImageFade aImageFade = InstanceView.GetFade();
		aImageFade.SetFade(true, 0.1f, Color.black);
		while (aImageFade.IsFading()) { yield return null; }

		// --> 가상 유저의 몬스터 정보 생성 <--
		List<UInt64>[] aBalls = CreateDummyPartySlots();

		// Party slots are keyed 1, 2 and 3, one per entry from CreateDummyPartySlots.
		Dictionary<int, List<UInt64>> aDeck = new Dictionary<int, List<UInt64>>();
		int aIndex = 0;
		while (aIndex < aBalls.Length)
		{
			aDeck.Add(aIndex + 1, aBalls[aIndex]);
			++aIndex;
		}

		// Stage 1 of the tutorial, in the tutorial zone, with party index 1.
		SetQuestInfo(mTutorialStageIDs[0]);
		// With a null friend leader, Start_CallBack substitutes the CoeurlAce ball, so the game
		// data is set up with that helper.
		QuestStart(null);
		// Set after QuestStart has already passed its own CoeurlAce ball to InitGameData; this
		// stores the helper on mQuestInfo for later menus.
		mQuestInfo.HelperBallInfo = CreateCoeurAceBallInfo();
    }

    /// <summary>테스트 몬스터 편성</summary>
    public List<UInt64>[] CreateDummyPartySlots()
    {
        // Three parties: the first holds the three tutorial keys, the other two hold three zero
        // keys each, because a new UInt64 array is filled with 0.
        List<UInt64>[] aBalls = new List<UInt64>[3];
        UInt64[] aPartySlot_0 = { BallKey_HappyBomb, BallKey_CoolPurine, BallKey_PureLamia };
        UInt64[] aPartySlot_1 = new UInt64[3];

        for (int i = 0; i < aBalls.Length; ++i)
        {
            aBalls[i] = new List<UInt64>();
        }

        aBalls[0].AddRange(aPartySlot_0);
        aBalls[1].AddRange(aPartySlot_1);
        aBalls[2].AddRange(aPartySlot_1);

        return aBalls;
    }
	

	/// <summary> 스테이지 정보 세팅</summary>
	private void SetQuestInfo( int iStageId )
	{
		if (null == mQuestInfo)
		{
			// Created only once; later calls overwrite its fields but keep helper data set earlier
			// through SetHelper or HelperBallInfo.
			mQuestInfo = new UiQuestInfo( QuestType.Single );
		}

		// The global quest type is set as well, so in-game code reads Single no matter what the
		// last real quest was.
		SingletoneMonobehaviour<InGameDataManager>.Instance.QuestType = QuestType.Single;
		mQuestInfo.Type = QuestType.Single;
		mQuestInfo.zoneid = TutorialZoneID;
		mQuestInfo.StageId = iStageId;
		// Party index 1 matches the key that Execute_Welcome gives to the first dummy party.
		mQuestInfo.PartyIndex = 1;
	}

	public void QuestStart( RBallInfo iFriendLeader )
	{
		// Builds a local start page in place of a server response and hands it to the same
		// callback path; one element is enough, because Start_CallBack reads only obj[0].
		gameStartPage[] aTemp = new gameStartPage[1];
		aTemp[0] = new gameStartPage();
		// Field level id made of four values joined by '^', here "4^2^12^8".
		string aFieldLevelStrinig = string.Format("{0}^{1}^{2}^{3}", 4, 2, 12, 8);

		aTemp[ 0 ].fieldlevel_id = aFieldLevelStrinig;
		aTemp[ 0 ].retAction_force = 20;
		aTemp[ 0 ].retLast_charge_time = DateTime.Now;
		aTemp[ 0 ].drop_item_list = new List<int>();

		Start_CallBack(aTemp, iFriendLeader);
	}

	public void Start_CallBack( object[] obj, RBallInfo iFriendBallInfo )
	{
		// Copies the start page's field level, stamina and charge time into UserDataManager before
		// the game data is initialised.
		gameStartPage aBody = obj[ 0 ] as gameStartPage;
		RBallInfo aFriendLeaderBall = iFriendBallInfo;
		UserDataManager.FieldLevelID.Value = aBody.fieldlevel_id;
		UserDataManager.Stemina.Value = aBody.retAction_force;
		UserDataManager.LastChargeTime.Value = aBody.retLast_charge_time;

		// 코어르 에이스를 항상 쓰기 때문에, 만약 친구 리더볼이 넘어오지 않았을 경우 선언해준다
		if( null == iFriendBallInfo ) aFriendLeaderBall = CreateCoeurAceBallInfo();

		SingletoneMonobehaviour<InGameDataManager>.Instance.isMulti = false;
		// Uses the stage and party index from mQuestInfo, so SetQuestInfo must run before this
		// call.
		SingletoneMonobehaviour<InGameDataManager>.Instance.InitGameData(
			mQuestInfo.Type, mQuestInfo.StageId, mQuestInfo.PartyIndex, aFriendLeaderBall, aBody.drop_item_list);

		// The scene switch happens inside the loading popup callback. This callback, not
		// Execute_Welcome, is what marks WELCOME finished and clears mIsBoot.
		IndicatorManager.Instance.OpenLoadingPopUp( () =>
		{
			SetFinish( TutorialPhase.WELCOME, true );
			mIsBoot = false;
			SceneControl aSceneControl = SingletoneMonobehaviour<SceneControl>.Instance;
			// Scene state 2 is the same value BootTutorial checks for the in-game phases, so the
			// next poll can start STAGE_1_WAVE_1.
			aSceneControl.SceneState(2);
		} );
	}

	public RBallInfo CreateFriendBallDummyData( RFriendInfo iFriendInfo )
	{
		// Builds an RBallInfo field by field from a friend record; the list and string fields are
		// assigned directly from iFriendInfo.
		RBallInfo aFriendBallInfo = new RBallInfo();

		aFriendBallInfo.ball_key					= iFriendInfo.ball_key;
		aFriendBallInfo.ball_id						= iFriendInfo.ball_id;
		aFriendBallInfo.level						= iFriendInfo.level;
		aFriendBallInfo.exp							= iFriendInfo.exp;
		aFriendBallInfo.att							= iFriendInfo.att;
		aFriendBallInfo.att							= iFriendInfo.att;
		aFriendBallInfo.hp							= iFriendInfo.hp;
		aFriendBallInfo.luck						= iFriendInfo.luck;
		aFriendBallInfo.speed						= iFriendInfo.speed;
		aFriendBallInfo.def							= iFriendInfo.def;
		aFriendBallInfo.limit_breakthrough			= iFriendInfo.limit_breakthrough;
		aFriendBallInfo.skill_level					= iFriendInfo.skill_level;
		aFriendBallInfo.equip_slot					= iFriendInfo.equip_slot;
		aFriendBallInfo.upgrade_slot_list			= iFriendInfo.upgrade_slot_list;
		aFriendBallInfo.before_upgrade_slot_list	= iFriendInfo.before_upgrade_slot_list;
		aFriendBallInfo.equip_info					= iFriendInfo.equip_info;

		return aFriendBallInfo;
	}

	public RBallInfo CreateCoeurAceBallInfo()
	{
		// Reads slot 3 of mMonsterInfos, which exists only after CreateInstance built the mock
		// account; for a user whose tutorial is done the slot is null.
		MonsterInfo aMonsterInfo = mMonsterInfos[3];

		RBallInfo aFriendBallInfo = new RBallInfo();

		aFriendBallInfo.ball_key					= BallKey_CoeurlAce;
		aFriendBallInfo.ball_id						= BallId_CoeurlAce;
		aFriendBallInfo.level						= aMonsterInfo.level.Value;
		aFriendBallInfo.exp							= aMonsterInfo.exp.Value;
		aFriendBallInfo.att							= aMonsterInfo.att.Value;
		aFriendBallInfo.att							= aMonsterInfo.att.Value;
		aFriendBallInfo.hp							= aMonsterInfo.hp.Value;
		aFriendBallInfo.luck						= aMonsterInfo.luck.Value;
		aFriendBallInfo.speed						= aMonsterInfo.speed.Value;
		aFriendBallInfo.def							= aMonsterInfo.def.Value;
		aFriendBallInfo.limit_breakthrough			= aMonsterInfo.limit_breakthrough.Value;
		aFriendBallInfo.skill_level					= aMonsterInfo.skill_level.Value;
		// A fixed equip slot string with empty upgrade and equip lists, so this helper always
		// enters play with the same setup.
		aFriendBallInfo.equip_slot					= "0,1,0,1,1,1";
		aFriendBallInfo.upgrade_slot_list			= new List<List<int>>();
		aFriendBallInfo.before_upgrade_slot_list	= new List<List<int>>();
		aFriendBallInfo.equip_info					= new List<REquipInfo>();

		return aFriendBallInfo;
	}

	private IEnumerator Execute_Stage1_Wave1()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;
		FieldLevelManager aFieldLevelManager = aInGameManager.fieldLevelManager;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		// Skill buttons are disabled and play is paused before any dialogue, so nothing in the
		// stage moves while the lines are shown.
		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// 필드 레벨 가둬놓기
		aFieldLevelManager.SetFieldLevelEnable(false);

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		// Each line is shown by ExecuteTutorial and held until a touch; the last argument differs
		// per line and is passed through unchanged.
		InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 2), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 3), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 4), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 5), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 6), 3);
		yield return WaitFeedback();

		// BG 비활성화
		InstanceView.SetVisibleNone();
		// Hides the overlay and waits 0.8 s before the tips popup opens.
		yield return new WaitForSeconds(0.8f);

        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi("Prefab/Ui/PopUp/Menu_Tips.prefab");
        Menu_Tips aNormalAttackTips = aUiFrame.GetComponent<Menu_Tips>();
        aNormalAttackTips.SetUp(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1000), 2, "ui_Tutorial_Attack", "Tip_001");
        aNormalAttackTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 7));
        // The delay comes before WaitFeedback, which clears mIsFeedback. A touch during the 0.8 s
        // therefore does not skip the description.
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();

        aNormalAttackTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 8));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();
        // Closes the tips popup and waits before the closing line, the same pattern as the wave 2
        // and wave 3 tips.
        aNormalAttackTips.Close();
        yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 9), 1);
		yield return WaitFeedback();
		InstanceView.SetVisibleNone();

		// Play resumes only after the overlay is hidden, then the phase is marked finished, and
		// mIsBoot is cleared last so that BootTutorial can move on to STAGE_1_WAVE_2.
		aInGameManager.SetFlipper(true);						// <-- 재시작
		
		SetFinish(TutorialPhase.STAGE_1_WAVE_1, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage1_Wave2()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;
		FieldLevelManager aFieldLevelManager = aInGameManager.fieldLevelManager;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// 필드 레벨 가둬놓기
		aFieldLevelManager.SetFieldLevelEnable(false);

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		// Unlike wave 1, this phase waits 0.8 s before the first line.
		yield return new WaitForSeconds(0.8f);

		InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 10), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 11), 4);
		yield return WaitFeedback();

		// BG 비활성화
		InstanceView.SetVisibleNone();
		yield return new WaitForSeconds(0.8f);

        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi("Prefab/Ui/PopUp/Menu_Tips.prefab");
        Menu_Tips aAttributeTips = aUiFrame.GetComponent<Menu_Tips>();
        aAttributeTips.SetUp(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1001), 2, "Ui_Tutorial_Elements", "Tip_014");
        aAttributeTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 12));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();

        aAttributeTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 13));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();
        aAttributeTips.Close();
        yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 14), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 15), 3);
		yield return WaitFeedback();

		yield return new WaitForSeconds(0.8f);		// 스킬사운드 재생을 기다림

		// 버프 기술 가르침
		aInGameUI.SetSkillButton(1, true);

		// 손가락 모션 설정
		Transform aSkillButtonPosition = aInGameUI.MemberSkillButtonPos[1];
		// Converts the button's position from the in-game UI's space into the UI layer's space by
		// adding the offset between the two roots, then shifts it 56 left and 90 up. For example,
		// a button at (100, 50) with a zero offset places the finger at (44, 140).
		Vector3 aOffset = SingletoneMonobehaviour<UIManager>.Instance.UILayer.position - aInGameUI.transform.position;
		Vector3 aFingerPosition = aSkillButtonPosition.position + aOffset;
		aFingerPosition.x -= 56.0f;
		aFingerPosition.y += 90.0f;
		CreateFinger(aFingerPosition, "UP");

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 16), 0);
		// Switches the background image off so that touches reach the skill button. The step then
		// waits for a menu signal, not a plain touch.
		InstanceView.BG.enabled = false;
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		InstanceView.BG.enabled = true;
		InstanceView.SetVisibleNone();
		// Button 1 is disabled again after use; the player gets the skill buttons back from the
		// game after play resumes.
		aInGameUI.SetSkillButton(1, false);

		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_1_WAVE_2, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage1_Wave3()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;
		FieldLevelManager aFieldLevelManager = aInGameManager.fieldLevelManager;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// 필드 레벨 가둬놓기
		aFieldLevelManager.SetFieldLevelEnable(false);

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 17), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 18), 4);
		yield return WaitFeedback();

		// BG 비활성화
		InstanceView.SetVisibleNone();
		yield return new WaitForSeconds(0.8f);

        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi("Prefab/Ui/PopUp/Menu_Tips.prefab");
        Menu_Tips aWeakPointTips = aUiFrame.GetComponent<Menu_Tips>();
        // This tips popup has one description page, where waves 1 and 2 have two.
        aWeakPointTips.SetUp(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1002), 1, "Tutorial_Text_BossWeakness", "Tip_008");
        aWeakPointTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 19));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();
        aWeakPointTips.Close();

		InstanceView.SetVisibleNone();

		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_1_WAVE_3, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage1_Wave3_Killied_Boss()
	{
		// The fade reference is fetched but not used in this coroutine.
		ImageFade aImageFade = InstanceView.GetFade();
		
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		// Waits 0.8 s after pausing, then shows one line.
		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 20), 1);
		yield return WaitFeedback();
		InstanceView.SetVisibleNone();

		StageMapController aMapController = InGameManager.Instance.StageMapController;
		WaveController aWaveController = aMapController.CurrentWaveController;
		// The wave's clear handling runs only after the line has been dismissed; BootTutorial
		// starts this phase only once every monster in the wave is dead.
		aWaveController.ExecuteOnClear();
		
		SetFinish(TutorialPhase.STAGE_1_WAVE_3_KILLED_BOSS, true);
		mIsBoot = false;
	}

    private IEnumerator Execute_Stage1_Result()
    {
        LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

        // Result-screen phases use a lighter 0.3 alpha background and no pause call, since they
        // run outside the stage.
        InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        yield return new WaitForSeconds(1.0f);

        // System messages are passed 0 as their last argument, while character messages use a
        // value other than 0.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 21), 0);
        yield return WaitFeedback();

        InstanceView.SetVisibleNone();

        SetFinish(TutorialPhase.STAGE_1_RESULT, true);
        mIsBoot = false;
    }

    private IEnumerator Execute_Stage1_Result_RankUp()
    {
        LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

        InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 22), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 23), 0);
        yield return WaitFeedback();

        InstanceView.SetVisibleNone();

        SetFinish(TutorialPhase.STAGE_1_RESULT_RANK_UP, true);
        // Posts step 2 to the server; CreateInstance turns that step into the stage 1 flags on the
        // next launch.
        SetStepIndex(2, false);
        mIsBoot = false;
    }

    private IEnumerator Execute_Stage2_Home()
	{
		// <-- 메뉴 비활성화
		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		Pnl_MainBtn aFooterUI = GameSceneController.Instance.GetMainButtonUI().GetComponent<Pnl_MainBtn>();
		Pnl_Middle aLobbyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_lobby_middle" ).GetComponent<Pnl_Middle>();

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		if (null != aHeaderUI) { aHeaderUI.SetMenu(false); aHeaderUI.SetStaminaShop(false); aHeaderUI.SetGBShop(false); }
		if (null != aLobbyUI) { aLobbyUI.SetBanner(false); aLobbyUI.SetEvent(false); aLobbyUI.SetQuest(false); aLobbyUI.SetMission(false); aLobbyUI.SetGift(false); }
		if (null != aFooterUI) { aFooterUI.SetHome(false); aFooterUI.SetParty(false); aFooterUI.SetUpgrade(false); aFooterUI.SetFriend(false); aFooterUI.SetShop(false); }

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		ImageFade aImageFade = InstanceView.GetFade();

		// 색상 설정
		aImageFade.SetColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
		aImageFade.SetSpeed(1.0f);
		aImageFade.SetAlphaLimite(0.5f);
		aImageFade.SetFade(true);
		while (aImageFade.IsFading()) { yield return null; }
		aImageFade.SetFade(false);
		while (aImageFade.IsFading()) { yield return null; }
		aImageFade.SetFade(true);
		while (aImageFade.IsFading()) { yield return null; }
		aImageFade.SetFade(false);
		while (aImageFade.IsFading()) { yield return null; }
		aImageFade.SetAlphaLimite(1.0f);

		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 24), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 25), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 26), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 27), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 28), 3);
		yield return WaitFeedback();
		
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(TUTORIAL_SE_QUEST_START);
		// Only the quest button is turned back on, so the finger guide points at the one control
		// that still works.
		Vector3 aGuideQuestButtonPosition = aLobbyUI.GetQuestButton().position;
		CreateFinger(aGuideQuestButtonPosition, "Tap");
		InstanceView.SetVisibleNone();
		aLobbyUI.SetQuest(true);
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		// After the quest button signal, the coroutine switches to the single quest screen itself,
		// where STAGE_2_QUEST_SELECT picks up on the next BootTutorial poll.
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);

		SetFinish(TutorialPhase.STAGE_2_HOME, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage2_QuestSelect()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_singlequest");
		SingleQuest aSingleQuestMenu = aUiFrame.GetComponent<SingleQuest>();

		// Hides the back button for the whole selection flow, so the player cannot leave the
		// screen halfway.
		aSingleQuestMenu.SetBackButton(false);

		yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 29), 0);
		yield return WaitFeedback();

		// 스테미나 가이드
		Vector3 aStaminaGuidePosition = aHeaderUI.GetStaminaLabel().position;
		Transform aGuide = CreateFinger(aStaminaGuidePosition, "Tap");
		Transform aPopUpLayer = SingletoneMonobehaviour<UIManager>.Instance.PopUpLayer;
		// The stamina guide is moved to the popup layer so it draws above the header, which sits
		// outside the UI layer where the guide was opened.
		aGuide.SetParent(aPopUpLayer);
		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 30), 0);
		yield return WaitFeedback();

		RemoveGuide();

		InstanceView.SetVisibleNone();
		
		// Limits the zone list to the tutorial zone and scrolls to the bottom. A vertical
		// normalized position of 0 is the bottom in Unity's ScrollRect, and vertical scrolling is
		// then locked so the guided item stays under the finger.
		aSingleQuestMenu.SetEnableZoneList(TutorialZoneID);
		aSingleQuestMenu.GetScrollRect().verticalNormalizedPosition = 0.0f;
		aSingleQuestMenu.GetScrollRect().vertical = false;
		ZoneListItem aZoneListItem = aSingleQuestMenu.GetZoneListItem(TutorialZoneID);

		Vector3 aGuideZoneListItemPosition = aZoneListItem.transform.position;
		CreateFinger(aGuideZoneListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		// The stage list item is taken after the zone tap, when the zone item has revealed its
		// stages.
		Vector3 aGuideStageListItemPosition = aZoneListItem.GetStageListItem(2).transform.position;
		CreateFinger(aGuideStageListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		// Switches the quest info to stage 2 and gives it the CoeurlAce helper before the party
		// screen opens with it.
		SetQuestInfo(mTutorialStageIDs[1]);
		mQuestInfo.HelperBallInfo = CreateCoeurAceBallInfo();
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, mQuestInfo);

		// Polls every frame until UIManager returns the party screen, since SetState does not
		// create it within this call.
		while(SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_quest_select_party" ) == null ){
			yield return null;
		}
		Quest_Select_Party aSelectPartyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_quest_select_party" ).GetComponent< Quest_Select_Party >();
		// Disables the party scroll so the start button stays where the finger guide is placed.
		aSelectPartyUI.GetScroll().SetDisable( true );

		Vector3 aGuideStartButtonPosition = aSelectPartyUI.GetStartButtonTransform().position;
		CreateFinger(aGuideStartButtonPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		
		SetFinish(TutorialPhase.STAGE_2_QUEST_SELECT, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage2_Wave1()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 31), 5);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 32), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 33), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 34), 3);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 35), 4);
        yield return WaitFeedback();

        // BG 비활성화
        InstanceView.SetVisibleNone();
        yield return new WaitForSeconds(0.8f);

        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi("Prefab/Ui/PopUp/Menu_Tips.prefab");
        Menu_Tips aSlotTips = aUiFrame.GetComponent<Menu_Tips>();
        aSlotTips.SetUp(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1003), 2, "Ui_Tutorial_JusticeSlot", "Tip_009");
        aSlotTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 36));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();

        aSlotTips.SetDescription(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 37));
        yield return new WaitForSeconds(0.8f);
        yield return WaitFeedback();
        aSlotTips.Close();
        yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 38), 1);
        yield return WaitFeedback();

        InstanceView.SetVisibleNone();

        // <-- 배수 증가를 일으킴
        aInGameManager.fieldLevelManager.addFieldLevel(250);
        yield return WaitFeedbackFromMenu();

		aInGameManager.SetFlipper(true);						// <-- 재시작

        // Also marks SLOT_START, which has no boot branch of its own.
        SetFinish(TutorialPhase.SLOT_START, true);
        SetFinish(TutorialPhase.STAGE_2_WAVE_1, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage2_Wave3()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

        // BG 활성화
        InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 39), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 40), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 41), 5);
		yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		// 손가락 모션 설정
		Transform aSkillButtonPosition = aInGameUI.MemberSkillButtonPos[ 3 ];
		Vector3 aOffset = SingletoneMonobehaviour<UIManager>.Instance.UILayer.position - aInGameUI.transform.position;
		Vector3 aFingerPosition = aSkillButtonPosition.position + aOffset;
		aFingerPosition.x -= 56.0f;
		aFingerPosition.y += 90.0f;
		CreateFinger(aFingerPosition, "UP");

		// Skill button 3 is the only one enabled; the background image is switched off below so
		// the tap can reach it.
		aInGameUI.SetSkillButton(3, true);			// <-- 활성화

		InstanceView.BG.enabled = false;
		yield return WaitFeedbackFromMenu();
		// Waits 2.5 s after the skill signal before the guide is removed and the background comes
		// back.
		yield return new WaitForSeconds(2.5f);
		RemoveGuide();
		InstanceView.BG.enabled = true;

		// 버프 슬롯 효과
		BaseUIFrame aBaseUIFrame = SingletoneMonobehaviour<UIManager>.Instance.OpenUi( "Prefab/Ui/PopUp/Menu_Tips.prefab" );
		Menu_Tips aSlotTips = aBaseUIFrame.GetComponent< Menu_Tips >();
		aSlotTips.SetUp( aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1004), 2, "ui_Tutorial_ActiveSkill", "Tip_005" );
		aSlotTips.SetDescription( aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 42) );
		// The first description has no 0.8 s delay before WaitFeedback; the second one below has
		// it.
		yield return WaitFeedback();

		aSlotTips.SetDescription( aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 43) );
		yield return new WaitForSeconds(0.8f);
		yield return WaitFeedback();

		aSlotTips.Close();

		InstanceView.SetVisibleNone();
		// All skill buttons are enabled again.
		aInGameUI.SetSkillButtonAll(true);

		// Each live ball has 1.0 added to its skill gauge through the in-game UI; null or dead
		// balls are skipped.
		foreach (BallController aBall in aInGameManager.BallControllers)
		{
			if ((null != aBall) && (aBall.Ball.IsLive))
			{
				InGameScene.Instance.InGameUi.AddSkillGauge(aBall.Index, 1.0f);
			}
		}

		yield return new WaitForSeconds(0.8f);					// <-- 후보스무비에 지장이 있음

		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_2_WAVE_3, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage2_Wave3_Killied_Boss()
	{
		ImageFade aImageFade = InstanceView.GetFade();
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 44), 5);
		yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		StageMapController aMapController = InGameManager.Instance.StageMapController;
		WaveController aWaveController = aMapController.CurrentWaveController;
		// Same clear handling as the stage 1 boss phase, run after the single line is dismissed.
		aWaveController.ExecuteOnClear();

		SetFinish(TutorialPhase.STAGE_2_WAVE_3_KILLED_BOSS, true);
        // Posts step 3; CreateInstance turns that into the stage 2 flags and the stage 2 clear
        // record on the next launch.
        SetStepIndex(3, false);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage2_End_Home()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		// <-- 메뉴 비활성화
		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		Pnl_MainBtn aFooterUI = GameSceneController.Instance.GetMainButtonUI().GetComponent<Pnl_MainBtn>();
		Pnl_Middle aLobbyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_lobby_middle" ).GetComponent<Pnl_Middle>();

		if (null != aHeaderUI) { aHeaderUI.SetMenu(false); aHeaderUI.SetStaminaShop(false); aHeaderUI.SetGBShop(false); }
		if (null != aLobbyUI) { aLobbyUI.SetBanner(false); aLobbyUI.SetEvent(false); aLobbyUI.SetQuest(false); aLobbyUI.SetMission(false); aLobbyUI.SetGift(false); }
		if (null != aFooterUI) { aFooterUI.SetHome(false); aFooterUI.SetParty(false); aFooterUI.SetUpgrade(false); aFooterUI.SetFriend(false); aFooterUI.SetShop(false); }

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		// 결과창에서 닫혀 홈으로 넘어간다.
		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 45), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 46), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 47), 0);
		yield return WaitFeedback();

		// Same pattern as the quest button in the stage 2 home phase: all lobby controls off, then
		// only the gift button on while the finger points at it.
		Transform aGiftButtonPosition = aLobbyUI.GetGiftButton();			// 선물상자 좌표
		Vector3 aFingerPosition = aGiftButtonPosition.position;
		CreateFinger(aFingerPosition, "Tap");
		aLobbyUI.SetGift(true);
		InstanceView.SetVisibleNone();
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		// The gift button is turned off again once the menu signal arrives; the next phase,
		// PRESENT_BOX, shows its lines without needing the button.
		aLobbyUI.SetGift(false);
        InstanceView.SetVisibleNone();

        SetFinish(TutorialPhase.STAGE_2_END_HOME, true);
        mIsBoot = false;
	}

	private IEnumerator Execute_Present_Box()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 48), 0);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 49), 2);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 50), 0);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 51), 0);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 52), 1);
		yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.PRESENT_BOX, true);
        // Posts step 4, which CreateInstance maps to STAGE_2_END_HOME and PRESENT_BOX finished.
        SetStepIndex(4, false);
        mIsBoot = false;
	}

	private IEnumerator Execute_Stage3_Home()
	{
		// <-- 메뉴 비활성화
		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		Pnl_MainBtn aFooterUI = GameSceneController.Instance.GetMainButtonUI().GetComponent<Pnl_MainBtn>();
		Pnl_Middle aLobbyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_lobby_middle" ).GetComponent<Pnl_Middle>();

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		if (null != aHeaderUI) { aHeaderUI.SetMenu(false); aHeaderUI.SetStaminaShop(false); aHeaderUI.SetGBShop(false); }
		if (null != aLobbyUI) { aLobbyUI.SetBanner(false); aLobbyUI.SetEvent(false); aLobbyUI.SetQuest(false); aLobbyUI.SetMission(false); aLobbyUI.SetGift(false); }
		if (null != aFooterUI) { aFooterUI.SetHome(false); aFooterUI.SetParty(false); aFooterUI.SetUpgrade(false); aFooterUI.SetFriend(false); aFooterUI.SetShop(false); }

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);
		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 53), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 54), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 55), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 56), 4);
		yield return WaitFeedback();

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(TUTORIAL_SE_QUEST_START);
		Transform aQuestButtonPosition = aLobbyUI.GetQuestButton();		// 다음 출전 좌표
		Vector3 aFingerPosition = aQuestButtonPosition.position;
		CreateFinger(aFingerPosition, "Tap");
		aLobbyUI.SetQuest(true);
        InstanceView.SetVisibleNone();
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		// Unlike stage 2, this phase sets the quest info to stage 3 before switching to the quest
		// screen. The quest select phase then only adds the helper.
		SetQuestInfo(mTutorialStageIDs[2]);
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);

        SetFinish(TutorialPhase.STAGE_3_HOME, true);
        mIsBoot = false;
	}

	private IEnumerator Execute_Stage3_QuestSelect()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);
		BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_singlequest");
		SingleQuest aSingleQuestMenu = aUiFrame.GetComponent<SingleQuest>();

		aSingleQuestMenu.SetBackButton(false);

		// Same zone-list setup as stage 2, but the zone tap below waits for the named signal, so
		// only the single quest menu's feedback ends it.
		aSingleQuestMenu.SetEnableZoneList(TutorialZoneID);
		aSingleQuestMenu.GetScrollRect().verticalNormalizedPosition = 0.0f;
		aSingleQuestMenu.GetScrollRect().vertical = false;
		ZoneListItem aZoneListItem = aSingleQuestMenu.GetZoneListItem(TutorialZoneID);
		
		Vector3 aGuideZoneListItemPosition = aZoneListItem.transform.position;		
		CreateFinger(aGuideZoneListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu(FEEDBACK_FROM_SINGLE_QUEST);
		RemoveGuide();

		Vector3 aGuideStageListItemPosition = aZoneListItem.GetStageListItem(3).transform.position;
		CreateFinger(aGuideStageListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		// The CoeurlAce helper is attached again before the party screen opens.
		mQuestInfo.HelperBallInfo = CreateCoeurAceBallInfo();
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, mQuestInfo);

		while( SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_quest_select_party" ) == null ){
			yield return null;
		}
		Quest_Select_Party aSelectPartyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_quest_select_party" ).GetComponent< Quest_Select_Party >();
		aSelectPartyUI.GetScroll().SetDisable( true );

		Vector3 aGuideStartButtonPosition = aSelectPartyUI.GetStartButtonTransform().position;
		CreateFinger(aGuideStartButtonPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		
		SetFinish(TutorialPhase.STAGE_3_QUEST_SELECT, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage3_Wave1()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 57), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 58), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 59), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 60), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 61), 0);
		// Deactivates the background object as well; it is not reactivated within this coroutine.
		InstanceView.BG.gameObject.SetActive(false);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 62), 0);
		yield return WaitFeedback();

		// Play resumes here while the monsters are made invincible. The player can then try the
		// attack shown by the finger guide without clearing the wave.
		aInGameManager.SetFlipper(true);						// <-- 재시작

		WaveController aWaveController = aInGameManager.StageMapController.CurrentWaveController;
		FieldLevelManager aFieldLevelManager = aInGameManager.fieldLevelManager;

		foreach (MonsterController aMonsterController in aWaveController.monsterList)
        {
			// Null and dead monsters are skipped; only live ones get invincibility, and the same
			// filter is used when it is removed.
			if ((null == aMonsterController) || (false == aMonsterController.IsLive))		// <-- Redmine 8060
			{
				continue;
			}
			aMonsterController.SetInvincibility(true);
		}

		// 필드 레벨 가둬놓기
		aFieldLevelManager.SetFieldLevelEnable(false);

		// 손가락 모션 설정
		Vector3 aGuideChargeAttackPosition = SingletoneMonobehaviour<UIManager>.Instance.UILayer.position;
		// The long-tap finger sits 90 right and 145 below the UI layer's position.
		aGuideChargeAttackPosition.x += 90.0f;
		aGuideChargeAttackPosition.y += -145.0f;
		CreateFinger(aGuideChargeAttackPosition, "LongTap");

		yield return WaitFeedbackFromMenu();

		// 튜토리얼 대화 시작
		aInGameManager.SetFlipper(false);
		RemoveGuide();

		yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 63), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 64), 5);
		yield return WaitFeedback();

		// 손가락 모션 설정
		Transform aSkillButtonPosition = aInGameUI.MemberSkillButtonPos[ 3 ];
		Vector3 aOffset = SingletoneMonobehaviour<UIManager>.Instance.UILayer.position - aInGameUI.transform.position;
		Vector3 aFingerPosition = aSkillButtonPosition.position + aOffset;
		aFingerPosition.x -= 56.0f;
		aFingerPosition.y += 90.0f;
		CreateFinger(aFingerPosition, "UP");

		aInGameUI.SetSkillButton(3, true);			// <-- 활성화
		InstanceView.SetVisibleNone();

		yield return WaitFeedbackFromMenu();

		RemoveGuide();

		// 기술 회수
		aFieldLevelManager.SetFieldLevelEnable(true);
		foreach (MonsterController aMonsterController in aWaveController.monsterList)
        {
			if ((null == aMonsterController) || (false == aMonsterController.IsLive))		// <-- Redmine 8060
			{
				continue;
			}
			aMonsterController.SetInvincibility(false);
		}
		aInGameUI.SetSkillButton(2, false);

		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_3_WAVE_1, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage3_Wave3_Killed_Boss()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		ImageFade aScreenFade = InstanceView.GetFade();

		InGameManager aInGameManager = InGameManager.Instance;
		// Pauses with no skill-button change, since the boss is already dead when this phase
		// starts.
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 65), 4);
		yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		// Play resumes before the wave's clear handling runs here, the reverse of the stage 1 and
		// 2 boss phases.
		aInGameManager.SetFlipper(true);						// <-- 재시작

		StageMapController aMapController = InGameManager.Instance.StageMapController;
		WaveController aWaveController = aMapController.CurrentWaveController;
		aWaveController.ExecuteOnClear();

		SetFinish(TutorialPhase.STAGE_3_WAVE_3_KILLED_BOSS, true);
        // Posts step 5, which CreateInstance maps to the stage 3 flags and the stage 3 clear
        // record.
        SetStepIndex(5, false);
        mIsBoot = false;
	}

	private IEnumerator Execute_Stage4_Home()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		// <-- 메뉴 비활성화
		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		Pnl_MainBtn aFooterUI = GameSceneController.Instance.GetMainButtonUI().GetComponent<Pnl_MainBtn>();
		Pnl_Middle aLobbyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_lobby_middle" ).GetComponent<Pnl_Middle>();

		if (null != aHeaderUI) { aHeaderUI.SetMenu(false); aHeaderUI.SetStaminaShop(false); aHeaderUI.SetGBShop(false); }
		if (null != aLobbyUI) { aLobbyUI.SetBanner(false); aLobbyUI.SetEvent(false); aLobbyUI.SetQuest(false); aLobbyUI.SetMission(false); aLobbyUI.SetGift(false); }
		if (null != aFooterUI) { aFooterUI.SetHome(false); aFooterUI.SetParty(false); aFooterUI.SetUpgrade(false); aFooterUI.SetFriend(false); aFooterUI.SetShop(false); }

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 66), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 67), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 68), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 69), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 70), 4);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 71), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 72), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 73), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 74), 3);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 75), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 76), 5);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 77), 5);
		yield return WaitFeedback();

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(TUTORIAL_SE_QUEST_START);
		Transform aQuestButtonPosition = aLobbyUI.GetQuestButton();		// 다음 출전 좌표
		Vector3 aFingerPosition = aQuestButtonPosition.position;
		CreateFinger(aFingerPosition, "Tap");
		aLobbyUI.SetQuest(true);
		InstanceView.SetVisibleNone();
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		// Leaves the quest info untouched; Execute_Stage4_QuestSelect sets stage 4 after the stage
		// is picked.
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);

		SetFinish(TutorialPhase.STAGE_4_HOME, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage4_QuestSelect()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);
		BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_singlequest");
		SingleQuest aSingleQuestMenu = aUiFrame.GetComponent<SingleQuest>();
		aSingleQuestMenu.SetBackButton(false);
		aSingleQuestMenu.SetEnableZoneList(TutorialZoneID);
		aSingleQuestMenu.GetScrollRect().verticalNormalizedPosition = 0.0f;
		aSingleQuestMenu.GetScrollRect().vertical = false;
		ZoneListItem aZoneListItem = aSingleQuestMenu.GetZoneListItem(TutorialZoneID);
		
		Vector3 aGuideZoneListItemPosition = aZoneListItem.transform.position;
		CreateFinger(aGuideZoneListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu(FEEDBACK_FROM_SINGLE_QUEST);
		RemoveGuide();

		// The stage list item for this flow is passed 4; stage 3 used 3 and stage 2 used 2.
		Vector3 aGuideStageListItemPosition = aZoneListItem.GetStageListItem(4).transform.position;
		CreateFinger(aGuideStageListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		// Quest info is set to the fourth tutorial stage. The next screen is the helper menu, not
		// the party menu, so the player picks a helper here.
		SetQuestInfo(mTutorialStageIDs[3]);
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, mQuestInfo);
		
		SetFinish(TutorialPhase.STAGE_4_QUEST_SELECT, true);
		mIsBoot = false;
	}

    private IEnumerator Execute_Stage4_HelperSelect()
    {
        LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

        InstanceView.BG.color = new Color(0, 0, 0, 0.3f);
        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_helper");
        Quest_Helper aHelperMenu = aUiFrame.GetComponent<Quest_Helper>();
        // The back button is hidden so that the helper screen can only be left by choosing.
        aHelperMenu.SetBackButton(false);

        yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 141), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 142), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 143), 3);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 78), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 79), 0);
        yield return WaitFeedback();

        InstanceView.SetVisibleNone();

        // Waits for the helper menu's signal before opening the party screen with the same
        // mQuestInfo, which SetHelper may have filled in the meantime.
        yield return WaitFeedbackFromMenu();

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, mQuestInfo);

        while (SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_select_party") == null)
        {
            yield return null;
        }
        Quest_Select_Party aSelectPartyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_select_party").GetComponent<Quest_Select_Party>();
        aSelectPartyUI.GetScroll().SetDisable(true);

        Vector3 aGuideStartButtonPosition = aSelectPartyUI.GetStartButtonTransform().position;
        CreateFinger(aGuideStartButtonPosition, "Tap");
        yield return WaitFeedbackFromMenu();
        RemoveGuide();

        SetFinish(TutorialPhase.STAGE_4_HELPER_SELECT, true);
        mIsBoot = false;
    }

    private IEnumerator Execute_Stage4_Wave1()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 80), 3);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 81), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 82), 1);
        yield return WaitFeedback();

		// BG 비활성화
		InstanceView.SetVisibleNone();
		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_4_WAVE_1, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage4_Wave3()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        // Stage 4 wave 3 uses only dialogue lines, with no guide or gauge change.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 83), 7);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 84), 3);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 85), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 86), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 87), 7);
        yield return WaitFeedback();

        // BG 비활성화
        InstanceView.SetVisibleNone();
		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_4_WAVE_3, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage4_Wave3_Killed_Boss()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		ImageFade aScreenFade = InstanceView.GetFade();

		InGameManager aInGameManager = InGameManager.Instance;
		// Same order as the stage 3 boss phase: play resumes first, then the wave's clear handling
		// runs.
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 88), 1);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();
		aInGameManager.SetFlipper(true);						// <-- 재시작

		StageMapController aMapController = InGameManager.Instance.StageMapController;
		WaveController aWaveController = aMapController.CurrentWaveController;
		aWaveController.ExecuteOnClear();

		SetFinish(TutorialPhase.STAGE_4_WAVE_3_KILLED_BOSS, true);
        // Posts step 6, the last step that CreateInstance maps before the stage 5 block at step
        // 12.
        SetStepIndex(6, false);
        mIsBoot = false;
	}

	private IEnumerator Execute_Stage5_Home()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		// <-- 메뉴 비활성화
		Pnl_ProfileBG aHeaderUI = GameSceneController.Instance.GetUserProfileUI().GetComponent<Pnl_ProfileBG>();
		Pnl_MainBtn aFooterUI = GameSceneController.Instance.GetMainButtonUI().GetComponent<Pnl_MainBtn>();
		Pnl_Middle aLobbyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi( "prefab_ui_lobby_middle" ).GetComponent<Pnl_Middle>();

		if (null != aHeaderUI) { aHeaderUI.SetMenu(false); aHeaderUI.SetStaminaShop(false); aHeaderUI.SetGBShop(false); }
		if (null != aLobbyUI) { aLobbyUI.SetBanner(false); aLobbyUI.SetEvent(false); aLobbyUI.SetQuest(false); aLobbyUI.SetMission(false); aLobbyUI.SetGift(false); }
		if (null != aFooterUI) { aFooterUI.SetHome(false); aFooterUI.SetParty(false); aFooterUI.SetUpgrade(false); aFooterUI.SetFriend(false); aFooterUI.SetShop(false); }

		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

		yield return new WaitForSeconds(0.8f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 89), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 90), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 91), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 92), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 93), 3);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 94), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 95), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 96), 1);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 97), 3);
        yield return WaitFeedback();

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(TUTORIAL_SE_QUEST_START);

		// A one-second pause after the sound, then two more lines before the finger guide appears.
		yield return new WaitForSeconds(1.0f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 98), 4);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 99), 4);
        yield return WaitFeedback();

        Transform aQuestButtonPosition = aLobbyUI.GetQuestButton();		// 다음 출전 좌표
		Vector3 aFingerPosition = aQuestButtonPosition.position;
		CreateFinger(aFingerPosition, "Tap");
		aLobbyUI.SetQuest(true);
		InstanceView.SetVisibleNone();
		yield return WaitFeedbackFromMenu();
		RemoveGuide();

		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);

		SetFinish(TutorialPhase.STAGE_5_HOME, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage5_QuestSelect()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);
		BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_singlequest");
		SingleQuest aSingleQuestMenu = aUiFrame.GetComponent<SingleQuest>();
		aSingleQuestMenu.SetBackButton(false);
		
		aSingleQuestMenu.SetEnableZoneList(TutorialZoneID);
		aSingleQuestMenu.GetScrollRect().verticalNormalizedPosition = 0.0f;
		aSingleQuestMenu.GetScrollRect().vertical = false;
		ZoneListItem aZoneListItem = aSingleQuestMenu.GetZoneListItem(TutorialZoneID);
		
		Vector3 aGuideZoneListItemPosition = aZoneListItem.transform.position;
		CreateFinger(aGuideZoneListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu(FEEDBACK_FROM_SINGLE_QUEST);
		RemoveGuide();

		// Scrolls back to the bottom after the zone tap, before the stage item position is read
		// for the finger.
		aSingleQuestMenu.GetScrollRect().verticalNormalizedPosition = 0.0f;

		Vector3 aGuideStageListItemPosition = aZoneListItem.GetStageListItem(5).transform.position;
		CreateFinger(aGuideStageListItemPosition, "Tap");
		yield return WaitFeedbackFromMenu();
		RemoveGuide();
		
		SetQuestInfo(mTutorialStageIDs[4]);
		GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_helper, mQuestInfo);

		SetFinish(TutorialPhase.STAGE_5_QUEST_SELECT, true);
		mIsBoot = false;
	}

    private IEnumerator Execute_Stage5_HelperSelect()
    {
        LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

        InstanceView.BG.color = new Color(0, 0, 0, 0.3f);
        BaseUIFrame aUiFrame = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_helper");
        Quest_Helper aHelperMenu = aUiFrame.GetComponent<Quest_Helper>();
        aHelperMenu.SetBackButton(false);

        // No dialogue in this phase; it only waits for the helper menu's signal and then guides
        // the start button as in stage 4.
        yield return WaitFeedbackFromMenu();

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, mQuestInfo);

        while (SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_select_party") == null)
        {
            yield return null;
        }
        Quest_Select_Party aSelectPartyUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_quest_select_party").GetComponent<Quest_Select_Party>();
        aSelectPartyUI.GetScroll().SetDisable(true);

        Vector3 aGuideStartButtonPosition = aSelectPartyUI.GetStartButtonTransform().position;
        CreateFinger(aGuideStartButtonPosition, "Tap");
        yield return WaitFeedbackFromMenu();
        RemoveGuide();

        SetFinish(TutorialPhase.STAGE_5_HELPER_SELECT, true);
        mIsBoot = false;
    }

    private IEnumerator Execute_Stage5_Wave1()
	{
		// 인게임 UI
		InGameUi aInGameUI = SingletoneMonobehaviour<UIManager>.Instance.GetUi("prefab_ui_ingame").GetComponent<InGameUi>();
		InGameManager aInGameManager = InGameManager.Instance;

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		aInGameUI.SetSkillButtonAll(false);
		aInGameManager.SetFlipper(false);						// <-- 일시정지

		// BG 활성화
		InstanceView.BG.color = new Color(0, 0, 0, 0.6f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 100), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 101), 6);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 102), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 103), 6);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 104), 1);
		yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_CHARACTER_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 105), 6);
		yield return WaitFeedback();

        InstanceView.SetVisibleNone();
		aInGameManager.SetFlipper(true);						// <-- 재시작

		SetFinish(TutorialPhase.STAGE_5_WAVE_1, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Stage5_Wave1_Killed_Boss()
	{
		ScreenFade aScreenFade = SingletoneMonobehaviour<ScreenFade>.Instance;
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		// Fades the whole screen to black over one second before the epilogue prefab is built, so
		// its setup is not visible.
		aScreenFade.SetColor(Color.black);
		aScreenFade.SetSeconds(1f);
		aScreenFade.Fade(false);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}

		// 인게임 UI
		string aPrefabPath = "Prefab/Ui/ETC/Menu_Tutorial_Epilogue.prefab";
		GameObject aUiEpilogue;
		if (false == ResourceManager.Instance.TryCreate(aPrefabPath, out aUiEpilogue))
		{
			yield return null;
		}
		// Placed and sized on the popup layer in the same way CreateInstance places the tutorial
		// overlay.
		aUiEpilogue.transform.parent = SingletoneMonobehaviour<UIManager>.Instance.PopUpLayer;
		aUiEpilogue.transform.localPosition = Vector3.zero;
		RectTransform aMyTransform = aUiEpilogue.GetComponent<RectTransform>();
		RectTransform aParentTransform = aUiEpilogue.transform.parent.GetComponent<RectTransform>();
		aMyTransform.sizeDelta = aParentTransform.sizeDelta;
		Menu_Tutorial_Epilogue aEpilogue = aUiEpilogue.GetComponent<Menu_Tutorial_Epilogue>();
		if (null == aEpilogue)
		{
			yield return null;
		}

		GameObject aHappyBomb = aEpilogue.HappyBomb.gameObject;
		GameObject aCoolPurine_Stand = aEpilogue.CoolPurine_Stand.gameObject;
		GameObject aCoolPurine_Warnning = aEpilogue.CoolPurine_Warnnning.gameObject;
		GameObject aPureLamia = aEpilogue.PureLamia.gameObject;
		Image aBG_Far_Image = aEpilogue.BG_Far.GetComponent<Image>();
		Image aBG_Near_Image = aEpilogue.BG_Near.GetComponent<Image>();

		// BG 활성화
		aEpilogue.BG_Far.SetFade(false, 0.1f);
		aEpilogue.BG_Near.SetFade(false, 0.1f);
		aEpilogue.Vexos_Near.SetFade(false, 0.1f);
		aEpilogue.Fade.SetFade(false, 0.1f);
		aEpilogue.LastCut_HappyBomb.SetFade(false, 0.1f);
		aHappyBomb.SetActive(false);
		aCoolPurine_Stand.SetActive(false);
		aCoolPurine_Warnning.SetActive(false);
		aPureLamia.SetActive(false);

		aPureLamia.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 106), 4);
        // The screen fades back in only after the first character and line are ready.
        aScreenFade.Fade(true);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}
		yield return WaitFeedback();

		// BG 비활성화
		aPureLamia.SetActive(false);
		aHappyBomb.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 107), 1);
        yield return WaitFeedback();                                

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
		yield return new WaitForSeconds(0.5f);

		aHappyBomb.SetActive(false);
		aCoolPurine_Warnning.SetActive(true);
		aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 108), 3);
        yield return WaitFeedback();

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
        yield return new WaitForSeconds(0.5f);

        // The far background sprite is replaced and then faded in white; the loop waits for that
        // fade before the next touch is accepted.
        aBG_Far_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Hero_06.png");
		aEpilogue.BG_Far.SetFade(true, 0.3f, Color.white);
		aCoolPurine_Warnning.SetActive(false);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 109), 8);
		while (aEpilogue.BG_Far.IsFading())
		{
			yield return null;
		}
		yield return WaitFeedback();

		aHappyBomb.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 110), 1);
        yield return WaitFeedback();

		aHappyBomb.SetActive(false);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 111), 8);
        yield return WaitFeedback();

		aPureLamia.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 112), 4);
        yield return WaitFeedback();

		aPureLamia.SetActive(false);
		aEpilogue.Vexos_Near.SetFade(true, 0.3f, Color.white);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 113), 8);
        while (aEpilogue.Vexos_Near.IsFading())
		{
			yield return null;
		}
		// The near background swaps its sprite only after the Vexos image has finished fading in.
		aBG_Near_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Epilogue_battleship_01.png");
		aEpilogue.BG_Near.SetFade(true, 0.1f, Color.white);
        yield return WaitFeedback();

		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
        yield return new WaitForSeconds(1f);

        aEpilogue.Vexos_Near.SetFade(false, 0.3f, Color.white);
		aPureLamia.SetActive(false);
		aCoolPurine_Stand.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 114), 3);
        while (aEpilogue.Vexos_Near.IsFading())
		{
			yield return null;
		}

        yield return WaitFeedback();

		aCoolPurine_Stand.SetActive(false);
		aHappyBomb.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 115), 1);
        yield return WaitFeedback();

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
        yield return new WaitForSeconds(1f);

        // Sprite swaps from here on happen after a fade-out has completed, while the layer is
        // invisible; the layer then fades back in for the next line.
        aEpilogue.BG_Near.SetFade(false, 0.3f);
		aHappyBomb.SetActive(false);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 116), 8);
        while (aEpilogue.BG_Near.IsFading())
		{
			yield return null;
		}

        aBG_Near_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Epilogue_battleship_02.png");
        yield return WaitFeedback();

		aEpilogue.BG_Near.SetFade(true, 0.3f);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 117), 8);
        while (aEpilogue.BG_Near.IsFading())
		{
			yield return null;
		}

        aBG_Far_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Epilogue_battleship_03.png");
        yield return WaitFeedback();

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
        yield return new WaitForSeconds(1f);

        aEpilogue.BG_Near.SetFade(false, 0.3f);
        aCoolPurine_Warnning.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 118), 3);
        while (aEpilogue.BG_Near.IsFading())
		{
			yield return null;
		}

        aBG_Near_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Epilogue_battleship_04.png");
        yield return WaitFeedback();

        aCoolPurine_Warnning.SetActive(false);
		aHappyBomb.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 119), 1);
        yield return WaitFeedback();

        aEpilogue.BG_Near.SetFade(true, 0.3f);
		aHappyBomb.SetActive(false);
		aPureLamia.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 120), 4);
        while (aEpilogue.BG_Near.IsFading())
		{
			yield return null;
		}

        aBG_Far_Image.sprite = Util.LoadTextureToSprite("Image/Ui/ETC/Tutorial_Epilogue_battleship_05.png");
        yield return WaitFeedback();

        aEpilogue.BG_Near.SetFade(false, 0.3f);
		aPureLamia.SetActive(false);
        aCoolPurine_Warnning.SetActive(true);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 121), 3);
        while (aEpilogue.BG_Near.IsFading())
		{
			yield return null;
		}
        yield return WaitFeedback();
        aCoolPurine_Warnning.SetActive(false);

        // Both last-cut fades run for 6 s, but the touch wait starts at once. The two loops below
        // then make sure both fades have finished before the reverse fades begin.
        aEpilogue.Fade.SetFade(true, 6f, Color.white);
		aEpilogue.LastCut_HappyBomb.SetFade(true, 6f, Color.white);
        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 122), 1);
        yield return WaitFeedback();
        while (aEpilogue.Fade.IsFading())
        {
            yield return null;
        }

        while (aEpilogue.LastCut_HappyBomb.IsFading())
        {
            yield return null;
        }
        // Clears the far background sprite before the fade layers fade out again over 2.5 s.
        aBG_Far_Image.sprite = null;
		aEpilogue.Fade.SetFade(false, 2.5f);
		aEpilogue.LastCut_HappyBomb.SetFade(false, 2.5f);
        while (aEpilogue.Fade.IsFading())
        {
            yield return null;
        }

        while (aEpilogue.LastCut_HappyBomb.IsFading())
        {
            yield return null;
        }

        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 123), 3);
        yield return WaitFeedback();

        aEpilogue.SetText(aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 124), 4);
        yield return WaitFeedback();

        // The screen fades out over 4 s before the epilogue object is hidden.
        aScreenFade.SetSeconds(4f);
		aScreenFade.Fade(false);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}

        // 아래에 해당하는 narrationBasic 프리팹 숨김.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, "", 0);

        // BG 비활성화
        InstanceView.BG.color = Color.black;
		ImageFade aImageFade = InstanceView.GetFade();
		aImageFade.SetFade(false, 0.1f, Color.black);
        while (aImageFade.IsFading())
		{
			yield return null;
		}
		// The epilogue object is only deactivated, not destroyed.
		aEpilogue.gameObject.SetActive(false);
		aScreenFade.SetSeconds(1f);
		aScreenFade.Fade(true);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}

        // 아래에 해당하는 narrationBasic 프리팹 등장.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 125), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 126), 0);
        yield return WaitFeedback();

        // 아래에 해당하는 narrationBasic 프리팹 등장.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 128), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 129), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 130), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 131), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 132), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 133), 0);
        yield return WaitFeedback();

        // This system message is paired with a sound and a 0.8 s delay before the touch wait
        // starts, so an early touch does not skip it.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE_INVISIBLE_SKIP, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 127), 0);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_user_levelup);
        yield return new WaitForSeconds(0.8f);

        yield return WaitFeedback();

        // 아래에 해당하는 narrationBasic 프리팹 숨김.
        InstanceController.ExecuteTutorial(endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP, "", 0);

        // A zero-second fade-out, then the overlay is hidden while the screen is dark, then a 1.5
        // s fade back in.
        aScreenFade.SetSeconds(0f);
		aScreenFade.Fade(false);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}
		InstanceView.SetVisibleNone();
		aScreenFade.SetSeconds(1.5f);
		aScreenFade.Fade(true);
		while (aScreenFade.IsFading())
		{
			yield return null;
		}

		// This is the last phase of the pre-tutorial chain; once it is set, that branch of
		// BootTutorial finds nothing left to start.
		SetFinish(TutorialPhase.STAGE_5_WAVE_1_KILLED_BOSS, true);
		mIsBoot = false;
	}

	/// <summary>
	/// Each post-tutorial tip shows its lines on a 0.3 alpha background and then sets its flag.
	/// Because SetFinish is in memory only and CreateInstance restores no flags once the tutorial
	/// is done, a tip runs at most once while this manager lives.
	/// </summary>
	private IEnumerator Execute_Mission()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 134), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.MISSION, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Gacha()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1006), 0);
        yield return WaitFeedback();

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 1007), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.GACHA, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_GBShop()
	{
		// This tip waits for a menu signal before it shows anything; the other tips start their
		// lines at once.
		yield return WaitFeedbackFromMenu();

		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 136), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.GB_SHOP, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_DeckEdit()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 137), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.DECK_EDIT, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_Equipment()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 138), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.EQUIPMENT, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_BallDetail()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 139), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.BALL_DETAIL, true);
		mIsBoot = false;
	}

	private IEnumerator Execute_VBooster()
	{
		LocaleDataManager aLocaleManager = Singletone<LocaleDataManager>.Instance;

		InstanceView.BG.color = new Color(0, 0, 0, 0.3f);

        InstanceController.ExecuteTutorial(endTutorialType.TYPE_SYSTEM_MESSAGE, aLocaleManager.GetFirstString(LOCALE_DATA.tutorial_dial_locale, 140), 0);
        yield return WaitFeedback();

		InstanceView.SetVisibleNone();

		SetFinish(TutorialPhase.V_BOOSTER, true);
		mIsBoot = false;
	}

	/// <summary>피드백 대기</summary>
	private YieldInstruction WaitFeedback()
	{
		// Clears the flag before the wait starts, so only a Feedback call made after this point
		// ends it. Returning the started coroutine lets a caller's yield return wait for it to
		// finish.
		mIsFeedback = false;
		return StartCoroutine(WaitFeedbackProcess());
	}

	/// <summary>피드백 대기 프로세스</summary>
	private IEnumerator WaitFeedbackProcess()
	{
		// Always waits at least one frame, so the touch that dismissed the previous line in the
		// same frame cannot also dismiss this one.
		yield return null;
		while (false == mIsFeedback)
		{
			yield return null;
		}
	}

    /// <summary>피드백 대기</summary>
    private YieldInstruction WaitFeedbackFromMenu()
    {
        // Same reset-then-wait pattern as WaitFeedback, for the menu flag; the name is not checked
        // here.
        mIsFeedbackFromMenu = false;
        return StartCoroutine(WaitFeedbackFromMenuProcess());
    }

    /// <summary>피드백 대기 프로세스</summary>
    private IEnumerator WaitFeedbackFromMenuProcess()
    {
        yield return null;
        while (false == mIsFeedbackFromMenu)
        {
            yield return null;
        }
    }

    /// <summary>피드백 대기</summary>
    private YieldInstruction WaitFeedbackFromMenu(string iMenuName)
    {
        // Named variant: the flag is cleared here, and the process keeps clearing it until the
        // matching name arrives.
        mIsFeedbackFromMenu = false;
        return StartCoroutine(WaitFeedbackFromMenuProcess(iMenuName));
    }

    /// <summary>피드백 대기 프로세스</summary>
    private IEnumerator WaitFeedbackFromMenuProcess(string iMenuName)
    {
        yield return null;
        // Signals with the wrong name are thrown away. FeedbackFromMenu("X") while waiting for
        // FEEDBACK_FROM_SINGLE_QUEST resets the flag and the wait goes on. A parameterless
        // FeedbackFromMenu also ends the wait if mFeedbackMenuName still holds the awaited name.
        while (false == mIsFeedbackFromMenu || mFeedbackMenuName != iMenuName)
        {
            mIsFeedbackFromMenu = false;
            yield return null;
        }
        // The name is cleared after a match, so the same signal cannot satisfy a later named wait.
        mFeedbackMenuName = string.Empty;
    }

    /// <summary>피드백 대기</summary>
    public YieldInstruction WaitFeedbackFromTutorialManager()
    {
        // Public wait for a signal that only this class can raise, through
        // FeedbackFromTutorialManager.
        mIsFeedbackFromTutorialManager = false;
        return StartCoroutine(WaitFeedbackFromTutorialManagerProcess());
    }

    /// <summary>피드백 대기 프로세스</summary>
    private IEnumerator WaitFeedbackFromTutorialManagerProcess()
    {
        yield return null;
        while (false == mIsFeedbackFromTutorialManager)
        {
            yield return null;
        }
    }

    /// <summary>메시지 표시 대기</summary>
    private YieldInstruction WaitDisplayMessage(int iImageID = -1, bool iIsClose = true, bool iIsDolphin = false)
    {
        return StartCoroutine(DisplayMessageProcess(iImageID, iIsClose, iIsDolphin));
    }

    /// <summary>메시지 표시 프로세스</summary>
    private IEnumerator DisplayMessageProcess(int iImageID, bool iIsClose, bool iIsDolphin)
    {
        yield return null;
    }

    /// <summary>메시지 건너뛰기</summary>
    private void SkipMessage()
    {
        // Changes the step only in UserDataManager and sends nothing to the server, unlike
        // SetStepIndex.
        Index_Step += 1;
    }

    /// <summary>메뉴 닫기 완료</summary>
    private void OnDismissFinish(BaseUIFrame iMenu)
    {
        if (iMenu.name == MENU_NAME)
        {
        }
    }

	// k - 지금껏 진행한 튜토리얼 단계를 전부 건너뛴다.
	public void RequestSkip()
	{
        // With UserIndex 0, SetStepIndex returns at once. The lookup below then uses the unchanged
        // step.
        SetStepIndex(99999, true);		// k - 혹시 모를 튜토리얼 추가 발생을 대비해 여유있게 건너뜀(99999 스텝까지)
		// Reads Index_Step right after SetStepIndex set it locally. The server's answer through
		// OnChangeStepIndex may change the step later, but the PlayerPrefs index keeps this value.
		Index_Tutorial = Singletone<DataTableManager>.Instance.tutorial_master_DataTable.GetFirstTutorialIndexOfStep( Index_Step );		// <-- 리팩토링
	}

	// k - Step 값 변경
	public void SetStepIndex(int stepIndex, bool isSkip)
	{
		// With UserIndex 0, the step changes neither locally nor on the server.
		if( UserDataManager.UserIndex == 0 )
			return;

		// Set locally before the request is sent, so code running before the reply already sees
		// the new step.
		Index_Step = stepIndex;

		// 튜토리얼 진행 상황을 DB로 보내버린다!
		QPacket aPacket = new QPacket( "updateTutorialStep", PACKET_TYPE.POST );
		// The step and the skip flag are sent as strings; isSkip becomes "1" or "0".
		aPacket.Params.Add( "Step", Index_Step.ToString() );
		aPacket.Params.Add( "isSkip", isSkip ? "1" : "0" );
		aPacket.Params.Add( "tutorial_id", "1" );		// k - 1이 메인, 2는 보스 팝업! 이번에는 1이다.
		aPacket.open_popup = false;
		// The response goes to OnChangeStepIndex. The other arguments are passed through to
		// TestServer.Send unchanged.
		SingletoneMonobehaviour< TestServer >.Instance.Send( aPacket, OnChangeStepIndex, true );
	}

	public void OnChangeStepIndex( object[] obj )
	{
		updateTutorialStep aBody = obj[ 0 ] as updateTutorialStep;
		// A missing or differently typed response body leaves the local step as SetStepIndex set
		// it.
		if( aBody == null ) return;

		// The server's step replaces the local one, so the server is the source of truth for
		// CreateInstance on the next launch.
		Index_Step = aBody.step;
	}

    /// <summary>튜토리얼 인덱스</summary>
    private int Index_Tutorial
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been written.
        get { return PlayerPrefs.GetInt(KEY_INDEX); }
        set 
        { 
            // Saves on every write, so the value is kept even if the app stops before PlayerPrefs
            // would save on its own.
            PlayerPrefs.SetInt(KEY_INDEX, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>튜토리얼 스텝 인덱스</summary>
    private int Index_Step
    {
        // Reads and writes the value held by UserDataManager; CreateInstance, the SetStepIndex
        // callers and SkipMessage all go through this property.
        get { return UserDataManager.TutorialStepIndex.Value; }
		set { UserDataManager.TutorialStepIndex.Value = value; }
    }

}
