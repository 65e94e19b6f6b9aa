/*
 * Runs one stage map's sequence of waves. Initialize collects every WaveController under the map,
 * including inactive ones, registers OnClearWave as each wave's clear callback, hides them all,
 * and picks up the left and right drift paths and the gimmick position holder. When a wave clears,
 * the server mission check leads to GameCheck_CallBack, which is called directly while the
 * tutorial is unfinished. GameCheck_CallBack either plays the stage-clear sequence or activates
 * the next wave, spawns its monsters, respawns the current ball and starts the wave.
 * _currentWaveIndex is shared by CurrentWaveController, SetActiveWave and the clear path.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


public class StageMapController : MonoBehaviour
{
    public int StageId;

    [SerializeField] 
    private List<WaveController> _waveControllers = new List<WaveController>();
    /// <summary>
    /// CurrentWaveController indexes the list with this directly, so it must stay within 0..Count-1
    /// whenever that property is read.
    /// </summary>
    private int _currentWaveIndex;

    private DriftPath _driftPathLeftSide;
    private DriftPath _driftPathRightSide;

    /// <summary>
    /// Both hold the same list objects as StageGimmickPosition, and stay null until a
    /// StageGimmickPosition child is found.
    /// </summary>
    private List<GameObject> mHoldPositionList;
    private List<GameObject> mRandomPositionList;

    private StageGimmickPosition mStageGimmickPosition;   

    public List<GameObject> holdPositionList { get { return mHoldPositionList; } }
    public List<GameObject> randomPositionList { get { return mRandomPositionList; } }

    public ReadOnlyCollection<WaveController> WaveControllers { get { return _waveControllers.AsReadOnly(); } }

    public int TotalWaveCount { get { return _waveControllers.Count; } }

    public WaveController CurrentWaveController { get { return _waveControllers[_currentWaveIndex]; } }

    public int CurrentWaveIndex { get { return _currentWaveIndex; } }

    public StageGimmickPosition stageGimmickPosition { get { return mStageGimmickPosition; } }

    public ActiveGimmickManager activeGimmickManager { get { return mStageGimmickPosition == null ? null : mStageGimmickPosition.activeGimmcikManager; } }

    /// <summary>
    /// Same lookup as initializePosition. In addition, when aIsBoss is true it sets isMultiBoss on
    /// the gimmick manager, and passing false leaves an earlier true value in place.
    /// </summary>
    public void findPosition(bool aIsBoss)
    {
        mStageGimmickPosition = gameObject.GetComponentInChildren<StageGimmickPosition>();

        if (mStageGimmickPosition == null)
        {
            return;
        }

        mStageGimmickPosition.transform.localPosition = Vector3.zero;

        mHoldPositionList = mStageGimmickPosition.holdPositionList;
        mRandomPositionList = mStageGimmickPosition.randomPositionList;

        if (aIsBoss)
        {
            mStageGimmickPosition.activeGimmcikManager.isMultiBoss = aIsBoss;
        }
    }

    public void initializePosition()
    {
        StageGimmickPosition lPosition = null;
        lPosition = gameObject.GetComponentInChildren<StageGimmickPosition>();
        mStageGimmickPosition = lPosition;

        if (null != mStageGimmickPosition)
        {
            mStageGimmickPosition.transform.localPosition = Vector3.zero;

            mHoldPositionList = mStageGimmickPosition.holdPositionList;
            mRandomPositionList = mStageGimmickPosition.randomPositionList;
        }
    }


    public void AddWaveController(WaveController waveController)
    {
        _waveControllers.Add(waveController);
    }

    /// <summary>
    /// Returns -1 past the last wave: with 3 waves, index 1 gives 2 and index 2 gives -1, which
    /// GameCheck_CallBack treats as stage clear.
    /// </summary>
    private int GetNextWaveIndex(int waveIndex)
    {
        int nextWaveIndex = waveIndex + 1;

        if (nextWaveIndex < 0 || nextWaveIndex >= _waveControllers.Count)
        {
            return -1;
        }

        return nextWaveIndex;
    }

    /// <summary>
    /// Shows only the wave at waveIndex and hides the rest, so an out-of-range index hides every
    /// wave. The overload below passes onFinishWaveStartEffect to every wave's SetActive, whether
    /// that wave is shown or hidden.
    /// </summary>
    public void SetActiveWave(int waveIndex)
    {
        _currentWaveIndex = waveIndex;

        for (int i = 0; i < _waveControllers.Count; ++i)
            _waveControllers[i].SetActive(i == waveIndex);
    }

    public void SetActiveWave(int waveIndex, Action onFinishWaveStartEffect)
    {
        _currentWaveIndex = waveIndex;

        for (int i = 0; i < _waveControllers.Count; ++i)
            _waveControllers[i].SetActive(i == waveIndex, onFinishWaveStartEffect);
    }

    public void Initialize()
    {
        _waveControllers.Clear();

        // The true argument includes inactive children, which is needed because waves stay hidden
        // until their turn. The returned order sets each wave's index.
        WaveController[] waveControllerChildren = GetComponentsInChildren<WaveController>(true);

        foreach (var child in waveControllerChildren)
        {
            if (child == null)
                continue;
            _waveControllers.Add(child);
        }

        _currentWaveIndex = 0;

        int waveIndex = 0;
        foreach (var waveController in _waveControllers)
        {
            waveController.Initialize(waveIndex, OnClearWave);
            waveController.SetActive(false);
            ++waveIndex;
        }

        _driftPathLeftSide = null;
        _driftPathRightSide = null;

        DriftPath[] driftPathes = GetComponentsInChildren<DriftPath>(true);

        if (driftPathes != null)
        {
            // Any path with IsLeftSide false becomes the right-side path. When several paths share
            // a side, the last one found is kept.
            for (int i = 0; i < driftPathes.Length; ++i)
            {
                var driftPath = driftPathes[i];
                if (driftPath.IsLeftSide == true)
                    _driftPathLeftSide = driftPath;
                else
                    _driftPathRightSide = driftPath;
            }
        }

        initializePosition();
    }

    public void ShowStageName(Action onFinishShowStageName)
    {
        string part1 = string.Empty;
        string part2 = string.Empty;
        
        Util.SplitStageName(StageId, ref part1, ref part2);

        SingletoneMonobehaviour<EffectManager>.Instance.ActiveStageName(string.Format("{0}\n{1}", part1, part2), onFinishShowStageName);
    }

    public void ShowCutScene(Action onFinishShowCutScene)
    {
        static_stage_item stageInfo = Singletone<DataTableManager>.Instance.stage_master_DataTable.GetData(StageId);
        static_stage_structure_datas_item stageStructureInfo = Singletone<DataTableManager>.Instance.stage_structure_table_DataTable.GetData(StageId);

        // The cut-scene ball ID comes from the first stage boss, or else the first zone boss. A
        // multi-boss stage skips the popup and runs the callback at once. When no boss list is
        // filled, the default ID 1 is used.
        int bossStageBallId = 1;
        if (stageStructureInfo.stage_boss_id_list != null && stageStructureInfo.stage_boss_id_list.Count > 0)
            bossStageBallId = stageStructureInfo.stage_boss_id_list[0];
        else if (stageStructureInfo.zone_boss_id_list != null && stageStructureInfo.zone_boss_id_list.Count > 0)
            bossStageBallId = stageStructureInfo.zone_boss_id_list[0];
        else if (stageStructureInfo.multi_boss_id_list != null && stageStructureInfo.multi_boss_id_list.Count > 0)
        {
            Util.Invoke(onFinishShowCutScene);
            return;
        }

        // The popup gets the ball ID as its only argument, and its result callback ignores popupId
        // and value and just continues the flow.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_ingame_cutscene", new object[] { bossStageBallId }, (popupId, value) => Util.Invoke(onFinishShowCutScene));
    }

    /// <summary>
    /// Registered on every wave in Initialize, so it runs for each cleared wave. GameCheck_CallBack
    /// is handed to the send as the reply handler, or called with null when the tutorial is
    /// unfinished, so the wave transition follows the mission check.
    /// </summary>
    private void OnClearWave()
    {
        InGameManager.Instance.ClearGroundUis(); 

        SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
        InGameManager.Instance.ClearResetTime();

        if (Singletone<UserDataManager>.Instance.IsTutorialDone())
        {
            QPacket packet = new QPacket("gameCheckPage", PACKET_TYPE.POST);
            packet.open_popup = false;
            packet.Headers.Add("gamekey", UserDataManager.GameKey.Value);
            packet.Params.Add("mission_id_list", InGameManager.Instance.GetStageMissionids());
            packet.Params.Add("mission_count_list", InGameManager.Instance.GetStageMissionValues());
            SingletoneMonobehaviour<TestServer>.Instance.Send(packet, GameCheck_CallBack, false);
        }
        else
        {
            GameCheck_CallBack(null);
        }


    }

    private void GameCheck_CallBack(object[] obj)
    {
        int nextWaveIndex = GetNextWaveIndex(CurrentWaveIndex);

        SingletoneMonobehaviour<EffectManager>.Instance.ScoreEnd();
        InGameManager.Instance.ClearResetTime();

        if (nextWaveIndex < 0)
        {
            var ballPosition = InGameManager.Instance.CurrentBallController.Ball.Position;
            InGameManager.Instance.CurrentBallController.Stop();
            InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.StageClear);
            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_change);
            // After the ball's return effect ends, CreateStageClear shows the result and ends the
            // stage.
            SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", ballPosition, CreateStageClear);
        }
        else
        {
            var ballPosition = InGameManager.Instance.CurrentBallController.Ball.Position;
            InGameManager.Instance.CurrentBallController.Stop();
            InGameManager.Instance.fieldLevelManager.ChangeAnimetion(FieldLevelManager.AnimationState.NextWave);
            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_ball_change);
            // Each step starts only when the previous one reports completion. The return effect
            // finishes, the next wave becomes active and plays its start effect, its monsters
            // spawn, the current ball respawns, and only then does StartCurrentWave run on the new
            // index.
            SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", ballPosition,
                () =>
                {
                    SetActiveWave(nextWaveIndex, () =>
                    {
                        CurrentWaveController.SpawnAllMonsters(() =>
                        {
                            InGameManager.Instance.SpawnBall(InGameManager.Instance.CurrentBallController, StartCurrentWave);
                        });
                    });
                });
        }

        // Runs right after the effects above are started, not after they finish. Every ball goes
        // through ReMoveMultList, but only live, active balls other than the current one are
        // stopped and shown returning.
        foreach (var ball in InGameManager.Instance.BallControllers)
        {
            InGameManager.Instance.ReMoveMultList(ball);
            if (ball == null || ball.IsLive == false || ball.IsActive == false || InGameManager.Instance.CurrentBallController == ball)
                continue;

            var ballPosition = ball.Ball.Position;
            ball.Stop();
            SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", ballPosition);
        }
    }

    private void CreateStageClear()
    {
        var obj = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("eff_stage_clear", "UI", Vector3.zero,
                       () =>
                       {
                           InGameManager.Instance.ClearStage(true);
                       });
        // The effect's controller gets a 3-second lifetime and the current ball's monster sprite,
        // whose path is built by formatting its resource name into the monster image path.
        // ClearStage(true) runs when the effect finishes.
        var resultEffect = obj.GetComponent<StageClearEffectController>();
        var spritePath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), InGameManager.Instance.CurrentBallController.Ball.MonsterInfo.Ball_Data.resource_name);

        resultEffect.LifeTime = 3f;
        resultEffect.SetMonsterSprite(Util.LoadTextureToSprite(spritePath));

        SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM(SOUND_INDEX.bgm_result_success);
    }


    public void StartCurrentWave()
    {
        if (CurrentWaveIndex >= 0 && CurrentWaveIndex < _waveControllers.Count)
            _waveControllers[CurrentWaveIndex].StartWave();
    }

    // returns the next target index on the drift path, or -1 if there is none
    public int GetDriftPathTargetIndex(bool isLeftDrift, int currentTargetIndex, ref Vector3 localPos, float movement)
    {
        var driftPath = isLeftDrift ? _driftPathLeftSide : _driftPathRightSide;

        // driftmode On
        if(currentTargetIndex < 0)
        {
            // Entering drift, this picks the path point nearest to localPos and returns the point
            // after it. Starting from a 100-unit limit, index 0 is kept if no point is closer than
            // 100. When the nearest point is the last one, there is no next point and -1 results.
            // For example, nearest index 1 of 3 points returns 2.
            var nearestIndex = 0;
            var nearestDist = 100f; // 최대거리로 설정.. >_<
            for (var i=0; i<driftPath.Path.Count; i++)
            {
                var dist = (driftPath.Path[i] - localPos).magnitude;
                if(nearestDist > dist)
                {
                    nearestDist = dist;
                    nearestIndex = i;
                }
            }

            // very very close..so, select next pos. if you want..?
            if(nearestIndex < driftPath.Path.Count - 1)
                return nearestIndex + 1;
        }
        else // driftmode on
        {
            // Spends movement along the path. For localPos (0,0,0), target (3,0,0), next point
            // (3,4,0) and movement 5: the first leg of 3 is consumed, leaving 2. The lerp then
            // covers 2/4 of the next leg, ending at (3,2,0) and returning the later index. Passing
            // the last point returns -1, and a movement of 0 or less returns -1 without moving.
            while(movement > 0f)
            {
                var dist = (driftPath.Path[currentTargetIndex] - localPos).magnitude;
                if(dist <= movement)
                {
                    movement -= dist;
                    localPos = driftPath.Path[currentTargetIndex];
                    currentTargetIndex++;
                    if(currentTargetIndex >= driftPath.Path.Count)
                    {
                        return -1;
                    }
                }
                else    // move now!
                {
                    var beforePos = localPos;
                    localPos = Vector3.Lerp(beforePos, driftPath.Path[currentTargetIndex], movement / dist);
                    
                    return currentTargetIndex;
                }
            }
            
        }

        return -1;
    }

    public void Release()
    {
        foreach(var wave in _waveControllers)
        {
            wave.Release();
        }
    }

    /// <summary>
    /// Draws random indices until it lands on a position that is active in the hierarchy. It
    /// returns null when the list is null or no entry is active. The scan above ensures at least
    /// one active entry exists for the loop to find.
    /// </summary>
    public GameObject randomPostion()
    {
        GameObject lSelectObject = null;



        bool lIsActive = false;

        if (null == randomPositionList)
        {
            return lSelectObject;
        }


        foreach (GameObject lObject in randomPositionList)
        {
            if (false == lObject.activeInHierarchy)
            {
                continue;
            }

            lIsActive = true;
            break;
        }

        if (false == lIsActive)
        {
            return lSelectObject;
        }


        int lCount = randomPositionList.Count;

        do
        {
            int i = UnityEngine.Random.Range(0, lCount);
            lSelectObject = randomPositionList[i];
        }
        while (lSelectObject.activeInHierarchy == false);


        return lSelectObject;
    }
}
