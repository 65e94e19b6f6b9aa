/*
 * Runs one ball-and-flipper stage from setup to result. InitGameStage loads the stage map, the
 * party of balls and a per-wave table of reward drops. StartGame then chains the stage name, the
 * cut scene, wave activation and monster spawning through callbacks. During play, hits call the
 * Add*Score methods, which scale points by combo, ball level and skill bonuses into a pending
 * one-shot score that AddOneShotScore commits. FixedUpdate advances a scaled DeltaTime that drives
 * play time, the reset-button timer and combo expiry. HP events, skill clicks and ball changes
 * swap, respawn or launch extra balls, and when no ball is left to respawn, ClearStage builds
 * per-wave score strings and reports through the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using System.Text;

public partial class InGameManager : MonoBehaviour
{
	public void SetFlipper(bool iIs)
	{
		flipperController.SetEnable(iIs);
	}
	public int Combo
	{
		get{ return _comboCount; }
	}
	/// <summary>
	/// Seconds of counted play after StartResetTime before FixedUpdate shows the reset button; the
	/// timer only advances while time is not stopped and the game is not paused.
	/// </summary>
	private static float mMaxResetTime = 6.5f;
	/// <summary>
	/// Gauge amount that InitGameStage adds to each live ball's skill gauge; OnClickSkillEvent
	/// treats a gauge of 1.0 or more as ready.
	/// </summary>
	private static float mStartSkillPoint = 0.75f;
	
	#region Serialized fields

	[SerializeField]
	private GameObject _environment;
	[SerializeField]
	private GameObject _objects;
	[SerializeField]
	private Transform _effectsLayer = null;
	[SerializeField]
	private Transform _balls = null;
	[SerializeField]
	private Transform _stageLayer = null;
	#endregion

	#region Constructor

	public InGameManager()
	{
	}

	#endregion

	#region Private methods
	/// <summary>
	/// Created lazily by SetActiveStageFrame and null before it runs, so AddFieldGuage, the
	/// pauseGame setter and the treasure branch of CheckInstantItemSpawn need SetActiveStageFrame
	/// to have run first.
	/// </summary>
	private FieldLevelManager mFieldLevelManager;
	public FieldLevelManager fieldLevelManager
	{
		get { return mFieldLevelManager; }
	}
	
	/// <summary>
	/// Filled in Awake from this object's children, inactive ones included.
	/// </summary>
	private GimmickManager mGimmickManager;
	public GimmickManager GimmickManager
	{
		get { return mGimmickManager; }
	}
	
	/// <summary>
	/// Set once per FixedUpdate as Time.deltaTime times the physics time scale, or zero while
	/// paused, so combo and reset timers freeze during a pause.
	/// </summary>
	private float _deltaTime;
	public float DeltaTime
	{
		get{ return _deltaTime; }
		private set{ _deltaTime = value; }
	}

	public float TimeScale
	{
		get{ return _isPause? 0: _physicsTimeScale; }
	}

	/// <summary>
	/// Product of three multipliers; for example combo 1.2, level 1.1 and skill 1.0 give 1.32,
	/// which AddBonusScore applies to every raw hit score.
	/// </summary>
	private float GetScoreBonus()
	{
		return GetComboBonus() * GetBallLevelBonus() * GetBallSkillBonus();
	}

	/// <summary>
	/// Grows linearly with the combo count and is capped by the stage table; with score_combo_bonus
	/// 0.1, max 1.2 and a combo of 3, 1.3 is cut to 1.2.
	/// </summary>
	private float GetComboBonus()
	{
		return Mathf.Min(1f + _comboCount * mStageData.score_combo_bonus, mStageData.score_combo_bonus_max);
	}
	
	/// <summary>
	/// mAverageBallLevel is an integer of at least 1 after InitParty; with level 20 and
	/// score_ball_level_bonus 0.5 this gives 1 + 0.2 * 0.5 = 1.1.
	/// </summary>
	private float GetBallLevelBonus()
	{
		return 1f + mAverageBallLevel / 100f * mStageData.score_ball_level_bonus;
	}

	private float GetBallSkillBonus()
	{
		// Set once per stage in InitParty as the highest SCORE_EFFECT stat among the party,
		// starting from 1.
		return mSkillScoreBonus;
	}

	public ulong GetScore()
	{
		return _score;
	}
	
	public int GetCoin()
	{
		return _coin;
	}

	public void SetTimeStop(bool iIsStop)
	{
		mIsTimeStop = iIsStop;
	}
	
	/// <summary>
	/// The score methods call this to end the score display once the current ball is back in the
	/// BallPendulum state.
	/// </summary>
	public bool IsBallOnFlipper()
	{
		if (_ballControllers [CurrentBallIndex] == null) {
			return false;	
		}
		return _ballControllers[CurrentBallIndex].Ball.State == BallState.BallPendulum;
	}

	public string GetMonsterScoreData()
	{
		return mMonsterScoreData;
	}
	
	public string GetGimmickScoreData()
	{
		return mGimmickScoreData;
	}
	
	public string GetBreakGimmickScoreData()
	{
		return mGimmickBreakScoreData;
	}
	
	public string GetSlotScoreData()
	{
		return mSlotScoreData;
	}
	
	public ulong GetPlayTime()
	{
		return mPlayTime;
	}
	
	/// <summary>
	/// Looks the row up in the table on each call, whereas LoadStageMap keeps its own copy in
	/// mStageData.
	/// </summary>
	public static_stage_item GetStageData()
	{
		return Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(_stageId);
	}

	public bool IsNowMultiBall()
	{
		return mMultiBallList.Count > 0;
	}

	public bool pauseGame
	{
		get	{ return _isPause; }

		// Pausing stops all iTween tweens and every ball controller, including dead ones; resuming
		// is ignored entirely while the field level manager reports a slot machine running, so the
		// game stays paused.
		set 
        {
            JJDebug.Log("Pause Game : " + value);
            if(!value)
            {
                if(mFieldLevelManager.IsPlaySlotMachine)
                    return;
            }
            _isPause = value;
		    if(_isPause)
		    {
                iTween.Pause();
		    }
		    else
		    {
                iTween.Resume();
		    }

		    if(_isPause)
		    {
                this.PauseAllBall();            
		    }
		    else
		    {
                this.ResumeAllBall();
	    	}
		}
	}

	public void PauseCurrentBall()
	{
		this.CurrentBallController.Pause();
	}
	
	public void ResumeCurrentBall()
	{
		this.CurrentBallController.Resume();
	}

	/// <summary>
	/// Walks every controller, live or not; RemoveAllBall and ReviveAllBall work on the same list.
	/// </summary>
	public void PauseAllBall()
	{
        foreach (var controller in _ballControllers)
        {
			controller.Pause();
	    }
    }

	public void ResumeAllBall()
	{
        foreach (var controller in _ballControllers)
        {
			controller.Resume();
	    }
    }

	#endregion
	
	#region Fields

	public int CurrentStageId
	{
		get{ return _stageId; }
	}

	public RBallInfo HelperBallInfo
	{
		get{ return _helperBallInfo; }
	}

    public static InGameManager Instance
    {
		get{ return _instance; }
    }

    /// <summary>
    /// Indexes the list directly, so it needs InitParty to have created at least one ball, and
    /// CurrentBallIndex must stay within the list.
    /// </summary>
    public BallController CurrentBallController
    {
		get{ return _ballControllers[_currentBallIndex]; }
    }

    public int CurrentBallIndex
    {
		get { return _currentBallIndex; }
		private set { _currentBallIndex = value;	}
    }

	/// <summary>
	/// A ball already in the list is ignored; each accepted ball switches the field animation to
	/// Multi.
	/// </summary>
	public void AddMultList(BallController iBall)
	{
		if(mMultiBallList.Contains(iBall))
		{
			return;
		}
		mMultiBallList.Add(iBall);
		InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.Multi);
	}
	
	/// <summary>
	/// The field goes back to the Idling animation only when the last extra ball leaves the list.
	/// </summary>
	public void ReMoveMultList(BallController iBall)
	{
		if(! mMultiBallList.Contains(iBall))
		{
			return;
		}
		mMultiBallList.Remove(iBall);
		if(mMultiBallList.Count <= 0)
		{
			InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.Idling);
		}
	}

	public StageMapController StageMapController
	{
		get{ return _stageMapController; }
	}

	/// <summary>
	/// A new read-only wrapper over the live list on each call, so callers see later additions and
	/// removals.
	/// </summary>
	public ReadOnlyCollection<BallController> BallControllers
	{
		get{ return _ballControllers.AsReadOnly(); }
	}

	public Transform StageLayer
	{
		get{ return _stageLayer; }
	}

	public bool IsChargeState
	{
		get{ return flipperController != null && flipperController.IsChargeState; }
	}
	
	public void FlipperShot(bool isSkillHold, Vector2 dragVector)
	{
		// Every live, active ball takes the shot, so extra multiball balls react to the flipper
		// together with the current one.
		foreach(BallController iController in BallControllers)
		{
			if(!iController.IsLive || !iController.IsActive)
			{
				continue;
			}
			iController.FlipperShot(isSkillHold, dragVector);
		}
	}

	public Transform ObjectsLayer
	{
		get{ return _objects.transform; }
	}

	public Transform EffectsLayer
	{
		get{ return _effectsLayer; }
	}

	public bool IsActive
	{
		get{ return _environment.activeInHierarchy; }
	}

	public bool IsFinishStage
	{
		get; private set;
	}

	private bool IsChangeableBall
	{
		// Both raw flags are combined here, so clearing either one, any ball being on a rail, or a
		// pause blocks ball changes; the setter stores only the raw flag.
		get
		{
			bool isChangeable = _isChangeableBall;
			isChangeable &= _isUsableSkill;
			isChangeable &= !IsPutOnRail;
			isChangeable &= !_isPause;
			return isChangeable;
		}

		set
		{
			_isChangeableBall = value;
		}
	}
	
	private bool IsPutOnRail
	{
		// True when at least one ball in the list is on a rail.
		get 
		{
			bool isPutonRail = false;
			foreach(BallController iController in _ballControllers)
			{
				isPutonRail |= iController.Ball.IsPutonRail;
			}
			return isPutonRail;
		}
	}

	public bool IsUsableSkill
	{
		// Same four conditions as IsChangeableBall, so the cut-in in UseSkill, which clears
		// _isUsableSkill, also blocks ball changes and resets.
		get
		{
			bool isUsable = _isUsableSkill;
			isUsable &= _isChangeableBall;
			isUsable &= !IsPutOnRail;
			isUsable &= !_isPause;
			return isUsable;
		}

		private set
		{
			_isUsableSkill = value;
		}
	}
	#endregion

	#region Methods

	/// <summary>
	/// Releases the stage map and every ball before hiding the environment and object roots.
	/// </summary>
	public void SetInactive()
	{
		RemoveStage();
		RemoveAllBall();
		_environment.SetActive(false);
		_objects.SetActive(false);
	}

	/// <summary>
	/// Creates the FieldLevelManager on the first call, parents it under the object root slightly
	/// offset on z, and keeps it active only outside multi play.
	/// </summary>
	public void SetActiveStageFrame()
	{
		if (mFieldLevelManager == null) {
			string path = Util.Get_ImgPath(IMG_PATH_TYPE.STAGE_BG, "FieldLevel");
			mFieldLevelManager = (ResourceManager.Instance.Create(path, false) as GameObject).GetComponent<FieldLevelManager>();	
			mFieldLevelManager.transform.parent = _objects.transform;
			mFieldLevelManager.transform.localPosition = new Vector3(0, 0, 0.1f);
		}
		mFieldLevelManager.SetActive(!SingletoneMonobehaviour<InGameDataManager>.Instance.isMulti);
		ResetFieldLevelRamp ();
		_environment.SetActive(true);
		_objects.SetActive(true);
	}
	
	public void ResetFieldLevelRamp()
	{
		if (mFieldLevelManager != null) {
			mFieldLevelManager.resetFieldLevel(true);
		}
	}

	/// <summary>
	/// Spreads the reward ids over waves and over monsters whose boss_type is 0, then fills
	/// _waveDropItemList so that CheckInstantItemSpawn can look up, per wave, which monster index
	/// drops which reward. If the id list is empty or null, or the stage row is missing, the method
	/// returns at once.
	/// </summary>
	private void SetDropRewardItems(int stageId, List<int> dropRewardIds)
	{
        if (dropRewardIds == null || dropRewardIds.Count <= 0)
        {
            return;
        }

		static_stage_structure_datas_item stageData = Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(stageId);
		if (stageData == null)
		{
			return;
		}

		// One list of candidate monster indices per wave, in wave_list order; waveIndices starts
		// as 0..n-1 and is shuffled later.
		List<List<int>> monsterIndices = new List<List<int>>();
        List<int> waveIndices = new List<int>();
        int waveIndex = 0;
		foreach (int waveId in stageData.wave_list)
		{
			static_wave_structure_datas_item wave_struct = Singletone<DataTableManager>.Instance.wave_structure_table_DataTable.GetData(waveId);
			List<static_wave_monster_datas_item> wave_monster_list = Singletone<DataTableManager>.Instance.wave_monster_table_DataTable.GetData(waveId);
			static_wave_monster_datas_item[] wave_monsters = wave_monster_list != null ? wave_monster_list.ToArray() : new static_wave_monster_datas_item[0];
            
            waveIndices.Add(waveIndex);
            waveIndex++;
            List<int> bossMonsterIndices = new List<int>();
            monsterIndices.Add(bossMonsterIndices);

			// Walks the wave's monster rows and reads monster_id_list in parallel by the same
			// index; rows whose monster is missing or has a nonzero boss_type are left out.
			for (int index = 0; index < wave_monsters.Length; index++)
			{
                static_monster_item monsterData = Singletone<DataTableManager>.Instance.monster_master_DataTable.GetData(wave_struct.monster_id_list[index]);
				if (monsterData == null || monsterData.boss_type != 0)
				{
					continue;
				}

				bossMonsterIndices.Add(index);
			}

			// Swaps each position with one 1 to count-1 steps ahead, wrapping around, so it never
			// swaps with itself; with 3 candidates, position 0 swaps with 1 or 2.
			for (int index = 0; index < bossMonsterIndices.Count; index++)
			{
				int temp = index;
				int elementIndex = (index + UnityEngine.Random.Range(1, bossMonsterIndices.Count)) % bossMonsterIndices.Count;
				int monsterIndex = bossMonsterIndices[temp];
				bossMonsterIndices[temp] = bossMonsterIndices[elementIndex];
				bossMonsterIndices[elementIndex] = monsterIndex;
			}
		}

		// The same shuffle is applied to the wave order, and one empty drop map is made per wave
		// so that the map list lines up with wave indices.
		_waveDropItemList.Clear();
		for (int index = 0; index < stageData.wave_list.Count; index++)
		{
			int temp = index;
			int elementIndex = (index + UnityEngine.Random.Range(1, stageData.wave_list.Count)) % stageData.wave_list.Count;
            int waveIndex2 = waveIndices[temp];
            waveIndices[temp] = waveIndices[elementIndex];
            waveIndices[elementIndex] = waveIndex2;

			Dictionary<int, int> waveDropData = new Dictionary<int, int>();
			_waveDropItemList.Add(waveDropData);
		}

        // Reward i goes to shuffled wave i mod the wave count and takes that wave's first
        // remaining candidate; with shuffled waves [1,0] and three rewards, waves 1, 0, 1 each get
        // one. A wave with no candidates left drops that reward.
        for(int i=0; i<dropRewardIds.Count; i++) 
        {
            waveIndex = waveIndices[i % stageData.wave_list.Count];
            if (monsterIndices[waveIndex].Count == 0)
            {
                continue;
            }
            int monsterIndex = monsterIndices[waveIndex][0];
            monsterIndices[waveIndex].RemoveAt(0);
            _waveDropItemList[waveIndex].Add(monsterIndex, dropRewardIds[i]);
        }
	}

    /// <summary>
    /// Builds the ball controllers for the chosen party, then the helper ball, and sets up skill
    /// buttons, the skill score bonus, the average ball level and the skill click handler;
    /// CreateBall needs the flipper controller to be set.
    /// </summary>
    private void InitParty()
    {
        _currentBallIndex = 0;

        List<ulong> party = UserDataManager.PartyData.Get_Party_Slot(SingletoneMonobehaviour<InGameDataManager>.Instance.PartyIndex);
        if (party == null || party.Count == 0)
        {
            JJDebug.Log("Empty Party");
            return;
        }

        // Member
        int i = 0;
        MonsterInfo tempMonster = null;		
        // Only after the tutorial is done does the party come from the saved slot; otherwise,
        // while any of the five tutorial phases is unfinished, a fixed tutorial party is built.
        if(Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            for (; i < party.Count; i++)
            {
                tempMonster = UserDataManager.MonsterInfos.GetData(party[i]);		
                BallController iBallController = CreateBall(party[i], i, tempMonster);
                if (iBallController != null)
                {
                    InGameScene.Instance.InGameUi.SetSkillButton(i, tempMonster.Ball_Data.ball_id);
                    iBallController.Stop();
                }
                
            }
        }
        else
        {
            if(!SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_1_WAVE_1)
               || !SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_2_WAVE_1)
               || !SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_3_WAVE_1)
               || !SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_4_WAVE_1)
               || !SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.STAGE_5_WAVE_1)
               )
            {
                // Ball keys for the tutorial party come from this fixed list; the monster data for
                // each slot comes from TutorialManager by slot number.
                ulong[] tutorialPartyIds = new ulong[]{7199, 7299, 7399};
                for (i = 0; i < tutorialPartyIds.Length; i++)
                {
                    tempMonster = SingletoneMonobehaviour<TutorialManager>.Instance.GetMonsterInfo(i);
                    BallController iBallController = CreateBall(tutorialPartyIds[i], i, tempMonster);
                    if (iBallController != null)
                    {
                        InGameScene.Instance.InGameUi.SetSkillButton(i, tempMonster.Ball_Data.ball_id);
                        iBallController.Stop();
                    }
                }
            }
        }
		//helper
		if(_helperBallInfo != null)
		{
			if(Singletone<UserDataManager>.Instance.IsTutorialDone())
			{
				// i is now the count of member slots looped over, so the helper takes the next
				// slot and button; if no member loop ran, it is 0.
				BallController iBallController = CreateBall(_helperBallInfo.ball_key, i, new MonsterInfo(_helperBallInfo, MonsterInfo.TYPE.FRIEND_BALL));
				InGameScene.Instance.InGameUi.SetSkillButton(i, _helperBallInfo.ball_id);
				iBallController.Stop();
			}
			else
			{
                BallController iBallController = CreateBall(_helperBallInfo.ball_key, i, new MonsterInfo(_helperBallInfo, MonsterInfo.TYPE.FRIEND_BALL));
				InGameScene.Instance.InGameUi.SetSkillButton(i, _helperBallInfo.ball_id);
				iBallController.Stop();
			}
		}
		else
		{
			// Without a helper, the slot after the members has its skill button hidden.
			InGameScene.Instance.InGameUi.SetActiveSkillButton(i, false);
		}
		
		// Score Bonus
		mSkillScoreBonus = 1f;
		// Each ball's SCORE_EFFECT stat is computed from a base of 1, and the largest one becomes
		// the stage-wide skill score bonus.
		foreach (BallController iController in _ballControllers)
		{
			float temp = 1f;
			temp = (float)Skill.updateStat(StatType.SCORE_EFFECT, iController.Ball, temp, null);
			if (mSkillScoreBonus < temp)
			{
				mSkillScoreBonus = temp;
			}
		}

        // Ball Level Bonus
        mAverageBallLevel = 0;
        foreach(BallController iController in _ballControllers)
        {
            mAverageBallLevel += iController.Ball.level;
        }
        // Integer division, e.g. levels 10, 15 and 21 give 46 / 3 = 15; a result below 1 is raised
        // to 1.
        mAverageBallLevel /= _ballControllers.Count;
        if (mAverageBallLevel < 1)
        {
            mAverageBallLevel = 1;
        }

		InGameScene.Instance.InGameUi.ClearSkillGaugeAll();
		// Removing the handler before adding it keeps exactly one subscription when stages are
		// started again.
		InGameScene.Instance.InGameUi.OnClickSkillEvent -= OnClickSkillEvent;
		InGameScene.Instance.InGameUi.OnClickSkillEvent += OnClickSkillEvent;
    }

    /// <summary>
    /// Resets all per-stage state and builds the stage: drops, frame, map, party, missions, gauge,
    /// combo, score tables and timers, in that order, and stores onClearStage for ClearStage to
    /// call.
    /// </summary>
    public void InitGameStage(QuestType type, int stageId, RBallInfo helperBallInfo, List<int> dropRewardIds, Action<bool, object> onClearStage)
	{
		mMultiBallList = new List<BallController>();
		mMultiBallList.Clear();
		IsFinishStage = false;
		_questType = type;
		_stageId = stageId;
		_helperBallInfo = helperBallInfo;
		// Drop tables come from the stage structure rows, not from the loaded map, so they can be
		// set before the map exists.
		SetDropRewardItems(stageId, dropRewardIds);
		_onClearStage = onClearStage;
		// The frame is shown first, then the previous stage map and balls are released before the
		// new map loads.
		SetActiveStageFrame();
		RemoveStage();
		RemoveAllBall();
        ClearResetTime();

		// On a load failure only an error popup is shown; the party and the score tables are not
		// set up for this stage.
		if (!LoadStageMap(stageId))
		{
			SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp("SYSTEM ERROR", string.Format("FAIL TO LOAD STAGE : {0}", stageId));
			return;
		}
		InGameScene.Instance.InGameUi.InitializeScoreUI(stageId);
        // Runs after the map loads so that the new balls find the stage in place.
        InitParty();
		//Stage Missions
		ClearStageMission();
		
		// LevelGuage(SkillPoint)
		SetSkillGauge(mStartSkillPoint);
		
		//Combos
		ClearCombo();
		
		// Score
		ClearScore();
		
		// One count dictionary per wave, indexed by StageMapController.CurrentWaveIndex in the
		// Add*Score methods; ClearStage walks the same wave count.
		int waveCount = Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(stageId).wave_list.Count;
		mMonsterScores = new Dictionary<int, uint>[waveCount];
		mGimmickScores = new Dictionary<int, uint>[waveCount];
		mGimmickBreakScores = new Dictionary<int, uint>[waveCount];
		for (int index = 0; index < waveCount; index++)
		{
			mMonsterScores[index] = new Dictionary<int, uint>();
			mGimmickScores[index] = new Dictionary<int, uint>();
			mGimmickBreakScores[index] = new Dictionary<int, uint>();
		}
		
		mSlotScores = new Dictionary<int, uint>();
		mPlayTime = 0;
		// Play time stays frozen until SpawnBall calls SetTimeStop(false).
		mIsTimeStop = true;
		_showResult = false;

        //Treasure
        InGameScene.Instance.InGameUi.SetTreasureCoinCount(0);
    }

	/// <summary>
	/// Each step starts the next from its finish callback: stage name, then cut scene, then wave
	/// activation, then spawning, and finally onFinishEnemySpawn.
	/// </summary>
	public void StartGame(Action onFinishEnemySpawn)
    {
        ShowStageName(() =>
        {
            ShowCutScene(() =>
            {
                ActiveCurrentWave(() =>
                {
                    SpawnAllMonsters(onFinishEnemySpawn);
                });
            });
        });
    }

    public void ShowStageName(Action onFinishShowStageName)
    {
        this.StageMapController.ShowStageName(onFinishShowStageName);
    }

    public void ShowCutScene(Action onFinishShowCutScene)
    {
        this.StageMapController.ShowCutScene(onFinishShowCutScene);
    }

    public void ActiveCurrentWave(Action onFinishWaveStartEffect)
    {
        this.StageMapController.SetActiveWave(this.StageMapController.CurrentWaveIndex, onFinishWaveStartEffect);        
    }

	public void SpawnAllMonsters(Action onFinishEnemySpawn)
    {
        this.StageMapController.CurrentWaveController.SpawnAllMonsters(onFinishEnemySpawn);
    }

    /// <summary>
    /// Restarts the play clock and places the ball at a fixed start point in the BallReady state;
    /// the field plays its StartWave animation as the ball spawns.
    /// </summary>
    public void SpawnBall(BallController ballController, Action onFinishSpawnEffect)
    {
        this.SetTimeStop(false);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_next);
        ballController.Play(new Vector3(0f, -4.31f, 0f), BallState.BallReady, onFinishSpawnEffect);
		InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.StartWave);
    }

	/// <summary>
	/// Handles a skill button press. Nothing happens unless skills are usable, the current ball is
	/// live and active, and that slot's gauge is full. On the current ball's slot the skill fires
	/// in place; another slot's ball is launched as an extra multiball.
	/// </summary>
	private void OnClickSkillEvent(int index)
	{
		if(!IsUsableSkill)
		{
			return;
		}
		if(_ballControllers[CurrentBallIndex] == null)
		{
			return;
		}
		if(!_ballControllers[CurrentBallIndex].IsActive || !_ballControllers[CurrentBallIndex].IsLive)
		{
			return;
		}
		
		// skill guage
		float guage = InGameScene.Instance.InGameUi.AddSkillGauge(index, 0);
		if(guage < 1.0f)
		{
			return;
		}
		// An out-of-range slot gives null, and a ball already out as a multiball is not launched
		// twice.
		BallController multiBall = (index >= 0 && index < _ballControllers.Count) ? _ballControllers[index] : null;
		if(mMultiBallList.Contains(multiBall))
		{
			return;
		}
		InGameManager.Instance.pauseGame = true;
		if(null == multiBall)
		{
			return;
		}
		if(index == CurrentBallIndex)
		{
			UseSkill(multiBall);
		}
		else
		{
			AddMultList(multiBall);
			foreach(BallController iController in BallControllers)
			{
				if(iController.BallId == multiBall.BallId || !iController.IsActive || !iController.IsLive)
				{
					continue;
				}
			}
			
			Vector3 basePosition = Vector3.zero;
			// The extra ball starts at the current ball's position, in BallReady if the current
			// ball is in BallPendulum and in BallGravity otherwise; its skill fires from Play's
			// first callback and OnFinishMultiBall runs from the second.
			BallState bState = BallState.BallGravity;
			if(CurrentBallController != null)
			{
				basePosition = CurrentBallController.Ball.LocalPosition;
				if(CurrentBallController.Ball.State == BallState.BallPendulum) {
					bState = BallState.BallReady;
				}
			}          
			multiBall.Play(basePosition, bState, () => {
				UseSkill(multiBall);
			}, 12f, () => OnFinishMultiBall(multiBall));
			
		}
		// The gauge is emptied once the skill or the multiball has been started.
		InGameScene.Instance.InGameUi.ClearSkillGauge(index);
	}
	
	/// <summary>
	/// Counts the mission, pauses the ball and fires its skill once, after the cut-scene effect or
	/// the portrait cut-in, whichever finishes first.
	/// </summary>
	private void UseSkill(BallController ballController)
	{
		// stage mission
		SetStageMissionValue(StageMissionType.UseActiveSkill);
		
		ballController.Pause();
		bool isSkillUsed = false;
		// Both the cut-scene effect and the cut-in call this, and the flag makes sure
		// ballController.UseSkill runs only once.
		Action useSkillOnce = () => {
			if (isSkillUsed)
			{
				return;
			}
			isSkillUsed = true;
			ballController.UseSkill();
		};
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(SingletoneMonobehaviour<EffectManager>.Instance.GetEffectPath("prefab_eff_ui_cutscene"), Vector3.zero, () => {
			useSkillOnce();
		});
		
		string imagePath = Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER, ballController.MonsterInfo.Ball_Data.resource_name);
		Sprite texture =  Util.LoadTextureToSprite(imagePath);
		// Without a portrait sprite the skill fires at once; otherwise IsUsableSkill stays false
		// until the cut-in's finish callback sets it back.
		if(texture == null)
		{
			IsUsableSkill = true;
			useSkillOnce();
		}
		else
		{
			SingletoneMonobehaviour<EffectManager>.Instance.ActiveCutin(texture, ballController.BallId, () => {
				useSkillOnce();
				IsUsableSkill = true;
			});
			IsUsableSkill = false;
		}		
	}
	
	/// <summary>
	/// Sends an extra ball back when its multiball ends, unless it has since become the current
	/// ball (for example through OnRespawn) or has already left the list.
	/// </summary>
	private void OnFinishMultiBall(BallController ballController)
	{
		if(ballController == null)
		{
			return;
		}
		if(ballController.Index == CurrentBallIndex)
		{
			return;
		}
		if(!mMultiBallList.Contains(ballController))
		{
			return;
		}
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", ballController.Ball.Position, null);
		ballController.Stop();
		ReMoveMultList(ballController);
	}

	/// <summary>
	/// Builds and links the map, caches the stage row, and sets the time target in milliseconds,
	/// e.g. clear_target_time 120 gives 120000; it returns false if the map or its controller is
	/// missing.
	/// </summary>
	public bool LoadStageMap(int stageId)
	{
		GameObject stageMap = CreateStageMap(stageId);
		if (stageMap == null)
		{
			return false;
		}

		stageMap.SetActive(true);
		Util.LinkTransform(_stageLayer, stageMap.transform);
		mStageData = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(stageId);
		mBonusTime = (ulong)(mStageData.clear_target_time * 1000);
		return InitStageMapController(stageMap.GetComponent<StageMapController>());
	}

	private bool InitStageMapController(StageMapController stageMapController)
	{
		if (stageMapController == null)
		{
			return false;
		}

		_stageMapController = stageMapController;
		_stageMapController.Initialize();
		return true;
	}

	/// <summary>
	/// Creates a "Stage_&lt;id&gt;" root, the name prefix RemoveStage looks for, and fills it with
	/// background, waves, monsters and gimmicks from the tables. The controller is added here so
	/// waves can register on it; a missing stage row leaves only the empty root.
	/// </summary>
	public GameObject CreateStageMap(int stageId)
	{
		GameObject goStageMap = new GameObject(string.Format("Stage_{0}", stageId));
		Util.LinkTransform(_stageLayer, goStageMap.transform);
		_stageMapController = goStageMap.AddComponent<StageMapController>();

		static_stage_structure_datas_item stageElement = Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(stageId);
		if (stageElement != null)
		{
			Util.CreateBG(goStageMap.transform, stageElement.background_id);

			// Counts only waves that have a row, so effect names follow a wave's position among
			// the created waves.
			int nWave = 0;
			
			foreach (int nIndex in stageElement.wave_list)
			{
				static_wave_structure_datas_item waveElement = Singletone<DataTableManager>.Instance.wave_structure_table_DataTable.GetData(nIndex);
				if (waveElement == null)
				{
					continue;
				}
				GameObject goWave = Util.CreateWaveObject(goStageMap.transform, waveElement.wave_id);
				
				// waver
				WaveController newWaver = goWave.GetComponent<WaveController>();
				_stageMapController.AddWaveController(newWaver);
				newWaver.WaveEffectName = Util.GetWaveEffectName(nWave);
                nWave++;

				//gimmick
				Transform gimmick_root = goWave.transform.FindChild("Map_Gimmicks");
				gimmick_root.gameObject.SetActive(true);
				// monster
				Transform monster_root = goWave.transform.FindChild("Map_Monsters");
				monster_root.gameObject.SetActive(true);
				static_wave_structure_datas_item wave_struct = Singletone<DataTableManager>.Instance.wave_structure_table_DataTable.GetData(waveElement.wave_id);

				List<static_wave_monster_datas_item> wave_monsters = Singletone<DataTableManager>.Instance.wave_monster_table_DataTable.GetData(waveElement.wave_id);
				if (wave_monsters != null)
				{
                    // Monster rows, monster_id_list and monster_pos_list are read in parallel by
                    // the same index, the same order that SetDropRewardItems walks.
                    for (int i = 0; i < wave_monsters.Count; i++)
                    {
                        static_monster_item elementMonster2 = Singletone<DataTableManager>.Instance.monster_master_DataTable.GetData(wave_struct.monster_id_list[i]);
                        if (elementMonster2 == null)
                        {
                            continue;
                        }
                        
                        // Table positions are stored in hundredths; (250, -120, 0) becomes (2.5,
                        // -1.2, 0).
                        Vector3 pos = new Vector3(wave_struct.monster_pos_list[i].x, wave_struct.monster_pos_list[i].y, wave_struct.monster_pos_list[i].z);
                        GameObject goMonster = MonsterController.Create(wave_monsters[i].data_index, wave_struct.monster_id_list[i], monster_root, pos / 100f);
                        if (goMonster == null)
                        {
                            continue;
                        }
                        
                        MonsterController mc = goMonster.GetComponent<MonsterController>();
                        if(mc != null)
                        {
                            mc.SetHitScorePoint((uint)wave_monsters[i].hit_score);
                            mc.SetKillScorePoint((uint)wave_monsters[i].kill_score);
                        }
                        
                        MonsterGroupController pMGC = goMonster.GetComponent<MonsterGroupController>();
                        // Group monsters also create one part per id in their monster_id_list,
                        // parented to the group at the same position and registered with it.
                        if (pMGC != null)
                        {
                            if (elementMonster2.monster_id_list != null)
                            {
                                foreach (int partsId in elementMonster2.monster_id_list)
                                {
                                    GameObject goMonsterParts = MonsterController.Create(wave_monsters[i].data_index, partsId, goMonster.transform, pos / 100f);
                                    if (goMonsterParts == null)
                                    {
                                        continue;
                                    }
                                    
                                    pMGC.AddParts(goMonsterParts.GetComponent<MonsterPartController>());
                                }
                            }
                        }
                    }
				}
				CreateWaveGimmick(waveElement, gimmick_root);
			}

			// The position search gets true only when the stage lists multi bosses.
			if (stageElement.multi_boss_id_list != null && stageElement.multi_boss_id_list.Count > 0)
			{
				_stageMapController.findPosition(true);
			}
			else
			{
				_stageMapController.findPosition(false);
			}
		}
        _stageMapController.StageId = stageId;
		return goStageMap;
	}
	
	/// <summary>
	/// Pairs each gimmick row with gimmick_id_list, the position, rotation and link lists by the
	/// same index; positions and rotations are both divided by 100, and gimmicks with no table
	/// entry are logged and skipped.
	/// </summary>
	public void CreateWaveGimmick(static_wave_structure_datas_item cvWaveElement, Transform ctGimmickRoot)
	{
		List<static_wave_gimmick_datas_item> tempGimmicks = Singletone<DataTableManager>.Instance.wave_gimmick_table_DataTable.GetData(cvWaveElement.wave_id);
		if (tempGimmicks != null)
		{
			for (int j = 0; j < tempGimmicks.Count; j++)
			{
				static_gimmick_item elementGimmick = Singletone<DataTableManager>.Instance.gimmick_table_DataTable.GetData(cvWaveElement.gimmick_id_list[j]);
				if (elementGimmick == null)
				{
                    JJDebug.LogError("Invalid Gimmick : " + cvWaveElement.gimmick_id_list[j]);
					continue;
				}
				Vector3 pos = new Vector3(cvWaveElement.gimmick_pos_list[j].x, cvWaveElement.gimmick_pos_list[j].y, cvWaveElement.gimmick_pos_list[j].z) / 100f;
				Vector3 rot = new Vector3(cvWaveElement.gimmick_rot_list[j].x, cvWaveElement.gimmick_rot_list[j].y, cvWaveElement.gimmick_rot_list[j].z) / 100f;
				GameObject goGimmick = GimmickController.Create(tempGimmicks[j].data_index, ctGimmickRoot, elementGimmick, pos, rot,
                                                                tempGimmicks[j].scale, (uint)tempGimmicks[j].hit_score, (uint)tempGimmicks[j].break_score, cvWaveElement.gimmick_link_index_list[j]);
			}
		}
	}
	
	/// <summary>
	/// Unparents each ground UI object before releasing it to the resource manager, then empties
	/// the list.
	/// </summary>
	public void ClearGroundUis()
	{
		foreach(GameObject groundUi in _groundUis)
		{
			JJDebug.LogWarning("Remove : " + groundUi.name + " : " + groundUi.GetHashCode()); 
			groundUi.transform.parent = null;
			ResourceManager.Instance.Release(groundUi);
		}
		_groundUis.Clear();
	}

    /// <summary>
    /// Spawns the current ball; the wave starts once the spawn effect finishes.
    /// </summary>
    public void SpawnBall()
    {
        this.SpawnBall(this.CurrentBallController, this.StageMapController.StartCurrentWave);
    }

    public void RemoveStage()
    {
        // Walks the children backwards and releases each stage map controller before
        // Util.RemoveChildren clears the layer.
        for (int i = _stageLayer.childCount - 1; i >= 0; i--)
        {
            Transform child = _stageLayer.GetChild(i);
            if (child.name.StartsWith("Stage_"))
            {
                StageMapController controller = child.GetComponent<StageMapController>();
                controller.Release();
            }
        }

        Util.RemoveChildren(_stageLayer);
        _stageMapController = null;
    }

	public void AddFieldGuage(int value)
	{
		mFieldLevelManager.addFieldLevel(value);
	}
	
	/// <summary>
	/// A monster that has a drop in the current wave's map gives a treasure box; otherwise there is
	/// a weighted random roll for an instant item.
	/// </summary>
	public void CheckInstantItemSpawn(int monsterIndex, Vector3 worldPos)
	{
		JJDebug.Log("Check Instant Item : " + monsterIndex);
		if(_waveDropItemList != null && _waveDropItemList.Count > StageMapController.CurrentWaveIndex && _waveDropItemList[StageMapController.CurrentWaveIndex].ContainsKey(monsterIndex))
		{
			int rewardItemId = _waveDropItemList[StageMapController.CurrentWaveIndex][monsterIndex];
			SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_chest);
			mFieldLevelManager.takeTreasureBox(worldPos);
			JJDebug.Log("Drop Treasure Box : " + rewardItemId);
			InGameScene.Instance.InGameUi.AddStateMessage(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 181));
		}
		else if(Singletone<DataTableManager>.Instance.instant_item_table_DataTable != null)
		{
			// The roll is compared to running sums of item rates; with rates 500 and 1500, a roll
			// of 1200 passes 500, then falls under 2000 and picks the second item. A roll at or
			// above the total picks nothing.
			int rate = UnityEngine.Random.Range(0, 100000);
			int currentRate = 0;
			foreach(var item in Singletone<DataTableManager>.Instance.instant_item_table_DataTable.List)
			{
				currentRate += item.rate;
				if(rate < currentRate)
				{
					// An item with skill_id 0 spawns nothing, but still ends the search.
					if(item.skill_id != 0)
					{
						JJDebug.LogWarning("Instant Item Skill : " + item.skill_id);
						InGameManager.Instance.SetStageMissionValue(StageMissionType.UseInstanceItem);
						switch(item.instant_item_id)
						{
						case 1: // freezing
							ShowInstantItem("prefab_enchant_freezing", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_askillenergy);
							break;
						case 2: // lightning
							ShowInstantItem("prefab_enchant_lightning", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_askillenergy);
							break;
						case 3: // poison
							ShowInstantItem("prefab_enchant_poison", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_askillenergy);
							break;
						case 4: // reinforce
							ShowInstantItem("prefab_enchant_power", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_askillenergy);
							InGameScene.Instance.InGameUi.AddStateMessage(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 180));
							break;
						case 5: // heal(small)
							ShowInstantItem("prefab_stage_Potion_01", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_hp);
							InGameScene.Instance.InGameUi.AddStateMessage(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 183));
							break;
						case 6: // heal(big)
							ShowInstantItem("prefab_stage_Potion_02", worldPos, item.skill_id);
							SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_itemtake_hp);
							InGameScene.Instance.InGameUi.AddStateMessage(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 184));
							break;
						default:
							break;
						}
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Chains spawn effect, item display and eat effect, then plays the skill on whichever ball is
	/// current when the chain ends.
	/// </summary>
	private void ShowInstantItem(string effectName, Vector3 worldPos, int aInstantSkillID)
	{
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_eff_enchant_spawn", worldPos, () => {
			Util.ShowInstantItem(effectName, worldPos, 2f, () => {
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_eff_enchant_eat", worldPos, () => {
                    Skill.instance.playSkill(InGameManager.Instance.CurrentBallController.Ball, aInstantSkillID, 0);
                });
			});
		});
	}

	#region Unity events

	/// <summary>
	/// Sets the static Instance used by the rest of the scene; the gimmick manager is only looked
	/// up when it is not set yet.
	/// </summary>
	private void Awake()
	{
		_instance = this;

		if (null == mGimmickManager) {
			mGimmickManager = GetComponentInChildren<GimmickManager> (true);
		}
	}

    public void RemoveAllBall()
    {
		// Each ball is paused and its position reset before its object goes back to the resource
		// manager; the list is emptied afterwards.
		foreach (BallController iController in _ballControllers)
		{
			iController.Pause();
			// Ball
			iController.Ball.ResetPosition();
			// release
			ResourceManager.Instance.Release(iController.gameObject);
		}
		_ballControllers.Clear();
    }

	/// <summary>
	/// Brings every ball back to life, stopped and out of the multiball list, optionally with a
	/// full gauge, and then respawns through OnRespawn with its revive skill.
	/// </summary>
	public void ReviveAllBall(bool isFullSkillGauge)
	{
		IsFinishStage = false;
		foreach (BallController iController in _ballControllers)
		{
			iController.IsLive = true;
			iController.Ball.Revive();
			iController.Stop();
			ReMoveMultList(iController);
			if(isFullSkillGauge)
				InGameScene.Instance.InGameUi.SetSkillGauge(iController.Index, 1);
		}
		OnRespawn(true);
	}

	/// <summary>
	/// Loads the controller prefab and appends it to _ballControllers, so creation order decides
	/// list position. It binds the path to the flipper edge, hooks HP changes and moves all
	/// renderers to the "Unit" sorting layer. It returns null if the prefab or its component is
	/// missing.
	/// </summary>
	private BallController CreateBall()
	{
		GameObject goBall = ResourceManager.Instance.Create(Util.Get_ImgPath(IMG_PATH_TYPE.BALL_CONTROLLER), false) as GameObject;
		if (goBall == null)
		{
			return null;
		}

		BallController controller = goBall.GetComponent<BallController>();
		if (controller == null)
		{
			JJDebug.LogError("No BallController in Object");
			ResourceManager.Instance.Release(goBall);
			return null;
		}

		Util.LinkTransform(_balls, goBall.transform);
		_ballControllers.Add(controller);
        controller.BallPath.SetPath(this.flipperController.EdgeCollider);
		controller.Ball.OnChangeHpEvent += OnChangeBallHpEvent;

		Renderer[] renderers = controller.Ball.GetComponentsInChildren<Renderer> (true);
		foreach (Renderer iRenderer in renderers) {
			iRenderer.sortingLayerName = "Unit";
		}

		return controller;
	}

	/// <summary>
	/// Finds the ball whose HP changed and updates its gauge; at zero HP it counts a death, runs
	/// the die effect and respawns the next ball.
	/// </summary>
	private void OnChangeBallHpEvent(BaseUnit baseUnit, int hp)
	{
		foreach(BallController iController in _ballControllers)
		{
			if(baseUnit == iController.Ball)
			{
				if(hp <= 0)
				{
					// While the tutorial is not done the ball cannot die: the gauge shows 1 HP and
					// the method returns.
					if(!Singletone<UserDataManager>.Instance.IsTutorialDone())
					{
						hp = 1;
						InGameScene.Instance.InGameUi.SetHpGauge(iController.Index, 1f / iController.Ball.MaxHp);
						return;
					}
					SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_player_destroy);
					SetStageMissionValue(StageMissionType.Die);
					InGameScene.Instance.InGameUi.ClearHpGuage(iController.Index);
					// The skill gauge of the current slot is cleared, which is the dying ball when
					// it is the current one.
					InGameScene.Instance.InGameUi.ClearSkillGauge(CurrentBallIndex);
					// ball effect destroy
					SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_character_die", this.transform.position, ()=>{
						OnRespawn();
					});
					Ball ball = baseUnit as Ball;
					if(ball != null)
					{
						ball.BallController.IsLive = false;
						ball.BallController.Stop();
					}
				}	
				else
				{
					// gauge
					InGameScene.Instance.InGameUi.SetHpGauge(iController.Index, (float)iController.Ball.Hp / (float)iController.Ball.MaxHp);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Picks the first live ball that is either inactive or out as a multiball and makes it
	/// current. An active multiball simply leaves the list and carries on in play; any other choice
	/// is spawned. If no ball qualifies, the stage ends as not cleared.
	/// </summary>
	private void OnRespawn(bool isInvincible = false)
	{
		bool isRespawn = false;
		foreach(BallController iController in _ballControllers)
		{
			bool isMulti = mMultiBallList.Contains(iController);
			if(iController.IsLive)
			{
				if(! iController.IsActive || isMulti)
				{
					CurrentBallIndex = iController.Index;
					if(isMulti && iController.IsActive)
					{
						ReMoveMultList(iController);
					}
					else
					{
						if(isMulti)
						{
							ReMoveMultList(iController);
						}
						// spawn
						SpawnBall(iController, this.StageMapController.StartCurrentWave);
					}
					// Only for the revive path, a fixed skill id is played on the new current
					// ball.
					if(isInvincible){
						int skillId = 112;
						Skill.instance.playSkill(InGameManager.Instance.CurrentBallController.Ball, skillId, 0);
					}
					isRespawn = true;
					break;
				}
			}
		}
		if(!isRespawn)
		{
			ClearStage(false, null);
		}
	}

	/// <summary>
	/// Sets IsLive before Set, flags friend balls as helpers and attaches passive skills when the
	/// Skill instance exists.
	/// </summary>
	private BallController CreateBall(ulong ballIndex, int index, MonsterInfo monsterInfo)
	{
		BallController controller = CreateBall();
		if (controller == null)
		{
			return null;
		}

		controller.IsLive = true;
		controller.Set(ballIndex, index, monsterInfo);
		if(monsterInfo.is_friend == MonsterInfo.TYPE.FRIEND_BALL)
		{
			controller.IsHealper = true;
		}
		
		if(Skill.instance != null)
		{
			Skill.instance.createPassiveSkill(controller.Ball);
		}
		return controller;
	}
	
	/// <summary>
	/// For each orb, sends one orb to the current slot and one to a random other live slot when
	/// there is one, using an amount taken from the current ball's recovery stats and SP, divided
	/// by 100 for the gauge. The gauge grows when each orb's move finishes.
	/// </summary>
	public void GetSkillOrb(int count, Transform startTransform)
	{
		List<int> liveIndexs = new List<int>();
		for(int i=0; i<_ballControllers.Count; i++)
		{
			if(_ballControllers[i] != null && _ballControllers[i].Ball.IsLive)
			{
				liveIndexs.Add(i);
			}
		}
		if(liveIndexs.Count == 0)
		{
			return;
		}
		int current_index = InGameManager.Instance.CurrentBallIndex;
		Ball ball = _ballControllers[current_index].Ball;
		float current_guage = ball.GetSkillRecoveryInitialValume() + ball.GetSkillRecoveryDataVolume() +
				ball.SP * ball.GetSkillRecoveryCorrection();
		for(int i=0; i<count; i++)
		{
			int ather_index = Get_Add_Guage_index(liveIndexs);
			if(ather_index != -1)
			{
				JJDebug.Log(string.Format("ather Get Skill Point {0} at {1}", current_guage, ather_index));
				SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectMoveTo("prefab_eff_skill_orb", startTransform, InGameScene.Instance.InGameUi.MemberSkillButtonPos[ather_index], 1000f, 
					() => {InGameScene.Instance.InGameUi.AddSkillGauge(ather_index, current_guage / 100f);}, iTween.EaseType.linear);
			}
			JJDebug.Log(string.Format("current Get Skill Point {0} at {1}", current_guage, current_index));
			SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectMoveTo("prefab_eff_skill_orb", startTransform, InGameScene.Instance.InGameUi.MemberSkillButtonPos[current_index], 1000f, 
				() => {InGameScene.Instance.InGameUi.AddSkillGauge(current_index, current_guage / 100f);}, iTween.EaseType.linear);
		}
	}
	
	/// <summary>
	/// Returns -1 when one or no ball is alive; otherwise it keeps drawing until it gets a slot
	/// that is not current, which exists because at least two are live.
	/// </summary>
	private int Get_Add_Guage_index(List<int> live_indexs)
	{
		int result = -1;
		if(live_indexs.Count <= 1)
		{
			return result;
		}
		while(true)
		{
			result = live_indexs[UnityEngine.Random.Range(0, live_indexs.Count)];
			if(InGameManager.Instance.CurrentBallIndex != result)
			{
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// The charge is given in percent, so 50 becomes 0.5 of a gauge for each live ball, each sent
	/// from startTransform to its own button.
	/// </summary>
	public void GetSkillGuageRechage(float aGuage, Transform startTransform)
	{
		List<int> liveIndexs = new List<int>();
		for(int i=0; i<_ballControllers.Count; i++)
		{
			if(_ballControllers[i] != null && _ballControllers[i].Ball.IsLive)
			{
				_ballControllers[i].rechageSkillPoint(aGuage * 0.01f, startTransform, InGameScene.Instance.InGameUi.MemberSkillButtonPos[i], 1000f);
			}
		}
	}

    /// <summary>
    /// Marks the stage finished, stops time and score display, and, when a clear callback exists,
    /// rebuilds the score strings before calling it with isClear and param.
    /// </summary>
    public void ClearStage(bool isClear, object param = null)
    {
		IsFinishStage = true;
        SetTimeStop(true);
		_showResult = isClear;
		SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
		ClearResetTime();
        if (_onClearStage != null)
        {
            QPacket hPacket = new QPacket("registAttackScore", PACKET_TYPE.POST);
            mMonsterScoreData = string.Empty;
            mGimmickScoreData = string.Empty;
            mGimmickBreakScoreData = string.Empty;
            StringBuilder tMonsterScoreData = new StringBuilder();
            StringBuilder tGimmickScoreData = new StringBuilder();
            StringBuilder tGimmickBreakScoreData = new StringBuilder();
            static_stage_structure_datas_item tWaveDatas = Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(_stageId);
            // Each wave adds "wave<id>," and then "key:count," pairs; waves 101 and 102 with
            // monster 3 hit twice in the first give "wave101,3:2,wave102" after the final trim.
            for (int i = 0; i < tWaveDatas.wave_list.Count; ++i)
            {
                tMonsterScoreData.Append("wave").Append(tWaveDatas.wave_list[i]).Append(",");
                tGimmickScoreData.Append("wave").Append(tWaveDatas.wave_list[i]).Append(",");
                tGimmickBreakScoreData.Append("wave").Append(tWaveDatas.wave_list[i]).Append(",");
                foreach(var kvp in mMonsterScores[i])
                {
                    tMonsterScoreData.Append(kvp.Key).Append(":").Append(kvp.Value).Append(",");
                }
                foreach(var kvp in mGimmickScores[i])
                {
                    tGimmickScoreData.Append(kvp.Key).Append(":").Append(kvp.Value).Append(",");
                }
                foreach(var kvp in mGimmickBreakScores[i])
                {
                    tGimmickBreakScoreData.Append(kvp.Key).Append(":").Append(kvp.Value).Append(",");
                }
                mMonsterScoreData = tMonsterScoreData.ToString().TrimEnd(',');
                mGimmickScoreData = tGimmickScoreData.ToString().TrimEnd(',');
                mGimmickBreakScoreData = tGimmickBreakScoreData.ToString().TrimEnd(',');
                mMonsterScoreData += ",";
                mGimmickScoreData += ",";
                mGimmickBreakScoreData += ",";
            }

            mMonsterScoreData = tMonsterScoreData.ToString().TrimEnd(',');
            mGimmickScoreData = tGimmickScoreData.ToString().TrimEnd(',');
            mGimmickBreakScoreData = tGimmickBreakScoreData.ToString().TrimEnd(',');

            mSlotScoreData = string.Empty;
            // Slot counts become "id:count" pairs joined by commas, with no wave grouping.
            foreach(var kvp in mSlotScores)
            {
                mSlotScoreData += (kvp.Key + ":" + kvp.Value + ",");
            }
            mSlotScoreData = mSlotScoreData.TrimEnd(',');

            _onClearStage(isClear, param);
        }
	}

	/// <summary>
	/// Swaps to a live, inactive ball in another slot while the current ball is live and changes
	/// are allowed. The current ball returns with an effect, and CurrentBallIndex changes only when
	/// the new ball's spawn finishes; changes stay blocked until then. It returns false only when
	/// the selection is rejected.
	/// </summary>
	public bool ChangeBall(int index)
	{
        bool result = true;

		if(!IsChangeableBall)
		{
			return false;
		}
		
		BallController selectBall = _ballControllers[index];
		if(CurrentBallIndex != index && selectBall != null && selectBall.IsLive && !selectBall.IsActive)
		{
			if(_ballControllers[CurrentBallIndex] != null && _ballControllers[CurrentBallIndex].IsLive)
			{
                IsChangeableBall = false;
				SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_change);
				SetStageMissionValue(StageMissionType.ChangeBall);
				Vector3 position = CurrentBallController.Ball.Position;
				CurrentBallController.Stop();
				SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
				ClearResetTime();
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", position, delegate()
                {
                    // spawn
                    SpawnBall(selectBall, delegate()
                    {
                        CurrentBallIndex = index;
                        IsChangeableBall = true;
                    });
                });
			}
		}
		else
		{
            result = false;
		}
		// Tutorial feedback is sent on every call that gets past the changeable check, whether or
		// not a swap happened.
		if(SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot()) {
			SingletoneMonobehaviour<TutorialManager>.Instance.FeedbackFromMenu();
		}
        return result;
	}

    /// <summary>
    /// Sends the live current ball back and respawns it at the start point; changes stay blocked
    /// and the reset timer stays as is until the spawn finishes.
    /// </summary>
    public void ResetBallPosition()
    {
		if(!IsChangeableBall)
		{
			return;
		}
		
		if(CurrentBallController != null && CurrentBallController.IsLive)
        {
			IsChangeableBall = false;
			SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_change);
			SetStageMissionValue(StageMissionType.ChangeBall);
			Vector3 position = CurrentBallController.Ball.Position;
			CurrentBallController.Stop();
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
			SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", position, () => {
				SpawnBall(CurrentBallController, () => {
					IsChangeableBall = true;
					ClearResetTime();
				});}); 
		}
    }

	/// <summary>
	/// Each hit restarts a 3-second window, and the bonus shown is the score multiplier with the
	/// new count, cut to an integer.
	/// </summary>
	public void AddCombo()
	{
		_remainComboCoolTime = 3.0f;
		_comboCount++;
		SetStageMissionValue(StageMissionType.Combo, _comboCount);

		SingletoneMonobehaviour<EffectManager>.Instance.CreateScoreBonus((int)InGameManager.Instance.GetScoreBonus());
		SingletoneMonobehaviour<EffectManager>.Instance.PushComboNum(_comboCount);
	}
	
	/// <summary>
	/// Counts the window down by scaled DeltaTime; 3.0 seconds at 0.02 per step lasts 150 steps
	/// before the combo clears.
	/// </summary>
	private void CheckCombo()
	{
		if(_remainComboCoolTime > 0)
		{
			_remainComboCoolTime -= InGameManager.Instance.DeltaTime;
		}
		else
		{
			ClearCombo();
		}
	}
	
	/// <summary>
	/// The effects are only cleared when there was a combo to end.
	/// </summary>
	private void ClearCombo()
	{
		if(_comboCount > 0)
		{
			_comboCount = 0;
			SingletoneMonobehaviour<EffectManager>.Instance.ClearComboNum();
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreBonusEnd();
		}
	}

    /// <summary>
    /// Scores a monster hit. A score of 0 is ignored; otherwise the bonus-scaled points go to the
    /// pending one-shot score, and the monster's hit count in the current wave goes up by one.
    /// </summary>
    public void AddMonsterScore(int iMonsterIndex, uint iScore, Transform iTransform)
    {
		if (iScore <= 0) {
			return;
		}
		uint iCount = 1;

		// add score
		AddBonusScore(iScore);
		int waveIndex = StageMapController.CurrentWaveIndex;
		// These dictionaries hold how many times each index scored, not the points.
		if (mMonsterScores[waveIndex].ContainsKey(iMonsterIndex))
		{
			mMonsterScores[waveIndex][iMonsterIndex] ++;
		}
		else
		{
			mMonsterScores[waveIndex].Add(iMonsterIndex, iCount);
		}
    	
		if (IsBallOnFlipper())
		{
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
		}
    }

	/// <summary>
	/// Same flow as AddMonsterScore, counted per gimmick index in the current wave.
	/// </summary>
	public void AddGimmickScore(int iGimmickIndex, uint iScore, Transform iTransform)
    {
		if (iScore <= 0) {
			return;
		}
		uint iCount = 1;
		
		AddBonusScore(iScore);		
		int waveIndex = StageMapController.CurrentWaveIndex;
		if (mGimmickScores[waveIndex].ContainsKey(iGimmickIndex))
		{
			mGimmickScores[waveIndex][iGimmickIndex] ++;
		}
		else
		{
			mGimmickScores[waveIndex].Add(iGimmickIndex, iCount);
		}
		
		if (IsBallOnFlipper())
		{
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();		
		}
	}	
	
	/// <summary>
	/// Same flow again for gimmick breaks, kept in their own per-wave counts.
	/// </summary>
	public void AddBreakGimmickScore(int iGimmickIndex, uint iScore, Transform iTransform)
    {
		if (iScore <= 0) {
			return;
		}
		uint iCount = 1;
		
		AddBonusScore(iScore);		
		int waveIndex = StageMapController.CurrentWaveIndex;
		if (mGimmickBreakScores[waveIndex].ContainsKey(iGimmickIndex))
		{
			mGimmickBreakScores[waveIndex][iGimmickIndex] ++;
		}
		else
		{
			mGimmickBreakScores[waveIndex].Add(iGimmickIndex, iCount);
		}
		
		if (IsBallOnFlipper())
		{
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();		
		}
	}
	
	/// <summary>
	/// Counts each slot result id; for field-level rows with cost_type 15, cost_amount is added to
	/// the pending score without the bonus multiplier.
	/// </summary>
	public void AddSlotScore(int iID)
	{
		uint iCount = 1;

		static_fieldlevel_item iFieldData = Singletone<DataTableManager>.Instance.fieldlevel_table_DataTable.GetData(iID);
		if (iFieldData == null) {
			return;
		}

		if (iFieldData.cost_type == 15) {
			uint iFirstScore = (uint)iFieldData.cost_amount;
			mOneShotScore += iFirstScore;
			SingletoneMonobehaviour<EffectManager>.Instance.CreateScore(mOneShotScore);
		}

		if (mSlotScores.ContainsKey(iID))
		{
			mSlotScores[iID] ++;
		}
		else
		{
			mSlotScores.Add(iID, iCount);
		}
		
		if (IsBallOnFlipper()) {
			SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
		}
	}
	
	/// <summary>
	/// Rounds the scaled score half up; 100 points at a 1.32 bonus gives 132.5, then 133, which is
	/// added to the pending one-shot score.
	/// </summary>
	private uint AddBonusScore(uint iAddScore)
	{
		float fAddScore = iAddScore;
		fAddScore *= GetScoreBonus();
		fAddScore += 0.5f;
		mOneShotScore += (uint)fAddScore;
		SingletoneMonobehaviour<EffectManager>.Instance.CreateScore(mOneShotScore);
		return (uint)fAddScore;
	}
	
	private void ClearScore()
	{
		_score = 0;
	}

	/// <summary>
	/// Moves the pending one-shot score into the stage total and resets it to zero.
	/// </summary>
	public void AddOneShotScore()
	{
		_score += mOneShotScore ;
		mOneShotScore = 0;
		InGameScene.Instance.InGameUi.SetScoreAddition();
	}
	
	public void AddCoin( int iAddCoinNum )
	{
		_coin += iAddCoinNum;
		// to update UI
		InGameScene.Instance.InGameUi.SetTreasureCoinCount(_coin);
	}
	
	/// <summary>
	/// Advances scaled time, play time and the reset timer, updates the remaining-time display and
	/// ages the combo once per physics step.
	/// </summary>
	private void FixedUpdate()
	{
        DeltaTime = Time.deltaTime * (_isPause ? 0 : _physicsTimeScale);
        if (!this.mIsTimeStop)
        {
			// Play time is kept in whole milliseconds, so 0.02 seconds adds 20.
			mPlayTime += (ulong)(DeltaTime * 1000f);
			if(mIsStartResetTime)
			{
				mResetTimer += DeltaTime;
				if(mResetTimer > mMaxResetTime)
				{
					InGameScene.Instance.InGameUi.ActiveResetButton(true);
					mIsStartResetTime = false;
				}
			}
        }
		// Time Bonus
        if (mPlayTime > mBonusTime)
        {
            // Past the target, play time is held at the target and the display is given -1.
            mPlayTime = mBonusTime;
            InGameScene.Instance.InGameUi.SetTime(-1);
        }
        else
        {
            // With a 120000 ms target and 30500 ms played, 89500 ms remain and 89 seconds are
            // shown.
            int _remainSeconds = (int)((this.mBonusTime - this.mPlayTime) / 1000ul);
            InGameScene.Instance.InGameUi.SetTime(_remainSeconds);
        }
		
		// combo
		CheckCombo();
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	#endregion

	/// <summary>
	/// Adds the value to the gauge of each live ball rather than setting it.
	/// </summary>
	public void SetSkillGauge(float iValue)
	{
		for(int i = 0; i < _ballControllers.Count; i++)
		{
			if(_ballControllers[i] != null && _ballControllers[i].Ball.IsLive)
			{
				InGameScene.Instance.InGameUi.AddSkillGauge(i, iValue);
			}
		}
	}

	#region private variables
	
	public FlipperController flipperController;
	private int _currentBallIndex;
	private int _stageId;
	private RBallInfo _helperBallInfo;
    private Action<bool, object> _onClearStage;
    private bool _isPause;
    private float _physicsTimeScale = 1.0f;
	private StageMapController _stageMapController = null;
	/// <summary>
	/// List position matches the slot index that InitParty passed to Set as long as every creation
	/// succeeds.
	/// </summary>
	private List<BallController> _ballControllers = new List<BallController>();
	private List<GameObject> _groundUis = new List<GameObject>();
	/// <summary>
	/// One map per wave, from monster index within the wave to reward id; filled by
	/// SetDropRewardItems.
	/// </summary>
	private List<Dictionary<int, int>> _waveDropItemList = new List<Dictionary<int, int>>();
	private QuestType _questType;
	private static InGameManager _instance = null;
	private int _activePartsId;
	private int _activePartsState;
	private GAME_PACKET_DATA.GAME_PACKET_NT_RESULT_SUCCESS _resultSuccessPacket = null;
	
	private int _comboCount = 0; // Combo
	private float _remainComboCoolTime = 0;
	
	private ulong _score = 0; // Score
	private int _coin = 0;
	private bool _showResult = false;
	private Dictionary<StageMissionType, int> _stageMissionDatas = new Dictionary<StageMissionType, int>();

	/// <summary>
	/// Per-wave count dictionaries indexed by wave position; created in InitGameStage and read by
	/// ClearStage.
	/// </summary>
	private Dictionary<int, uint>[] mMonsterScores;
	private Dictionary<int, uint>[] mGimmickScores;
	private Dictionary<int, uint>[] mGimmickBreakScores;
	private Dictionary<int, uint>  mSlotScores;
	/// <summary>
	/// Milliseconds of play, capped at mBonusTime in FixedUpdate.
	/// </summary>
	private ulong mPlayTime;
	private bool mIsTimeStop;

	private static_stage_item mStageData;
	private bool _isChangeableBall = true;
	private bool _isUsableSkill = true;
	private int mAverageBallLevel;
	
	[SerializeField]
	private Transform _targetPos = new RectTransform ();
	/// <summary>
	/// Bonus-scaled points waiting for AddOneShotScore.
	/// </summary>
	private ulong mOneShotScore;
	private float mScoreBonus;
	private float mSkillScoreBonus;
	/// <summary>
	/// Time target in milliseconds; LoadStageMap replaces it from the stage row.
	/// </summary>
	private ulong mBonusTime = 999999;
	/// <summary>
	/// Extra balls currently out in multiball; recreated empty by InitGameStage.
	/// </summary>
	private List<BallController> mMultiBallList;
	private int base_sp = 5;
	
	private float mResetTimer;
	private bool mIsStartResetTime;
	
	private string mMonsterScoreData = string.Empty;
	private string mGimmickScoreData = string.Empty;
	private string mGimmickBreakScoreData = string.Empty;
	private string mSlotScoreData = string.Empty;
	#endregion

	#endregion
}
