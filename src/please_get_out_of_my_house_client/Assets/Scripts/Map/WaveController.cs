/*
 * Runs one wave of a stage map. Initialize gathers the child monsters and gimmicks, links paired
 * gimmicks, finds a boss and attaches its HP bar, and subscribes to each monster's HP changes.
 * SetActive shows the wave with a start effect and sound chosen by wave type, SpawnAllMonsters
 * brings the monsters in one by one, and StartWave sets them running. OnChangeMonsterHp handles
 * boss music, death sounds, tutorial holds and deaths. When the last monster finishes dying, the
 * clear callback given to Initialize fires unless the tutorial manager reports it is booted.
 * Release drops the subscriptions and hands gimmick objects back to the ResourceManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JJSmath;

/// <summary> 웨이브별 몬스터 컨트롤러
/// </summary>
public class WaveController : MonoBehaviour
{
    /// <summary> 기믹 리스트
    /// </summary>
    private List<GameObject> _gimmickList = new List<GameObject>();

    /// <summary>
    /// Kept parallel to _gimmickList: entry i of both lists comes from the same child.
    /// LinkGimmickIndex values index into this list.
    /// </summary>
    private List<GimmickController> _gimmickControllers = new List<GimmickController>();

    /// <summary> Wave가 끝났을 때 호출할 함수
    /// </summary>
    private event System.Action _onClear;

    private Transform _gimmicks;
    private Transform _monsters;
    private MonsterType _waveType;
    /// <summary>
    /// Top-level monsters only. MonsterPartController instances are left out, while group
    /// controllers appear both here and in _monsterGroupList.
    /// </summary>
    private List<MonsterController> _monsterList = new List<MonsterController>();
    private List<MonsterGroupController> _monsterGroupList = new List<MonsterGroupController>();
    private MonsterController _bossMonsterController;
    /// <summary> 웨이브 인덱스
    /// </summary>
    private int _waveIndex = -1;

    /// <summary> 웨이브 스타트 전 보여지는 이펙트 이름
    /// </summary>
    public string WaveEffectName = "prefab_eff_ui_wave";

    public MonsterType WaveType{ get{ return _waveType; } }
    public List<GimmickController> gimmickList { get { return _gimmickControllers; } }
    /// <summary> 웨이브 인덱스
    /// </summary>
    public int WaveIndex { get { return _waveIndex; } private set { _waveIndex = value; } }
    public List<MonsterController> monsterList { get { return _monsterList; } }

    /// <summary> 살아있는 몬스터 숫자를 리턴한다.
    /// </summary>
    /// <returns></returns>
    public int GetLivingMonstersCount()
    {
        int count = 0;
        foreach ( MonsterController monster in _monsterList ) {
            // Only monsters in the Run state count; every other state counts as not living.
            if ( monster.GetMonsterState() == MonsterState.Run ) {
                ++count;
            }
        }
        return count;
    }

    /// <summary> 웨이브를 초기화한다.
    /// </summary>
    public void Initialize(int waveIndex, System.Action onClear)
    {
        _gimmicks = transform.FindChild("Map_Gimmicks");
        _monsters = transform.FindChild("Map_Monsters");

        _onClear = onClear;
        WaveIndex = waveIndex;

        // Inactive children are included, so monsters that are hidden until spawn are still found.
        // The index passed to Initialize is the position in this array, parts included.
        MonsterController[] c = GetComponentsInChildren<MonsterController>( true );
        _monsterList.Clear();
        _monsterGroupList.Clear();
        for ( int i = 0; i < c.Length; ++i ) {
            c[i].Initialize( i );

            // Parts are initialized but never listed or subscribed, so this controller does not
            // react to their HP.
            MonsterPartController mpc = c[i] as MonsterPartController;
            if ( mpc != null ) {
                continue;
            } else {
                MonsterGroupController mgc = c[i] as MonsterGroupController;
                if ( mgc != null ) {
                    _monsterGroupList.Add( mgc );
                }
            }
            _monsterList.Add( c[i] );

            c[i].OnChangeHpEvent += new System.Action<BaseUnit, int>( OnChangeMonsterHp );
        }

        // The first boss in list order sets the wave type. Because of the break, only that boss
        // gets an HP bar.
        _waveType = MonsterType.Normal;
        foreach ( MonsterController monster in _monsterList ) {
            if ( monster.MonsterType == MonsterType.MultiBoss || monster.MonsterType == MonsterType.StageBoss || monster.MonsterType == MonsterType.ZoneBoss ) {
                _waveType = monster.MonsterType;
                _bossMonsterController = monster;

                GameObject go = ResourceManager.Instance.Create( "Prefab/Ui/InGame/BossHpBar.prefab", false ) as GameObject;
                _bossMonsterController.SetHpGauge(go.GetComponent<Animator>());
                go.transform.parent = _bossMonsterController.transform;
                // The bar is parented to the boss and sits 1 unit above it, at z -1.1 in its local
                // space.
                go.transform.localPosition = new Vector3(0.0f, 1.0f, -1.1f);
                break;
            }
        }

        _gimmickList.Clear();
        _gimmickControllers.Clear();
        // A gimmick counts only if it is a direct child named with the "prefab_" prefix and holds
        // at least one GimmickController. The first controller found is the one used, and it is
        // initialized with the gimmick table row for its gimmick_id.
        for ( int i = 0; i < _gimmicks.childCount; ++i ) {
            Transform child = _gimmicks.GetChild( i );
            if ( child.name.StartsWith( "prefab_" ) == false ) {
                continue;
            }
            GimmickController[] controller = child.GetComponentsInChildren<GimmickController>( true );
            if ( controller == null || controller.Length == 0 ) {
                continue;
            }
            _gimmickList.Add( child.gameObject );
            _gimmickControllers.Add( controller[0] );
            static_gimmick_item gimmick = Singletone<DataTableManager>.Instance.gimmick_table_DataTable.GetData( controller[0].Element.gimmick_id );
            controller[0].Initialize( child.gameObject, gimmick );
        }
        // Linking runs only after every gimmick has been collected, because LinkGimmickIndex may
        // point at a later entry. A switch whose LinkGimmickIndex is 2 links to the switch-action
        // gimmick at index 2, and both sides learn of each other. A warp-in is linked to its
        // warp-out in one direction only. A target of the wrong type is skipped.
        foreach ( var gimmickController in _gimmickControllers ) {
            if ( gimmickController.LinkGimmickIndex >= 0 ) {
                if (gimmickController is GimmickSwitchController) {
                    GimmickSwitchController switchController = gimmickController as GimmickSwitchController;
                    if ( switchController == null ) {
                        continue;
                    }
                    var actionController = _gimmickControllers[gimmickController.LinkGimmickIndex] as GimmickSwitchActionController;
                    if ( actionController == null ) {
                        continue;
                    }
                    switchController.LinkGimmick( actionController );
                    actionController.AddLnkGimmick( switchController );
                } else if ( gimmickController is GimmickWarpHoleInController ) {
                    GimmickWarpHoleInController in_controller = gimmickController as GimmickWarpHoleInController;
                    if ( in_controller == null ) {
                        continue;
                    }
                    var out_controller = _gimmickControllers[gimmickController.LinkGimmickIndex] as GimmickWarpHoleOutController;
                    if ( out_controller == null ) {
                        continue;
                    }
                    in_controller.LinkGimmick( out_controller );
                }
            }
        }

    }

    void OnChangeMonsterHp(BaseUnit unit, int hp )
    {
        MonsterController monsterController = unit as MonsterController;
        if ( monsterController == null ) {
            return;
        }

        // A non-normal monster falling below half its max HP switches the BGM once; the NowBgmId
        // check stops the track from restarting. Integer division applies: with MaxHp 1000, hp 499
        // switches, but with MaxHp 999 the threshold is 499, so 499 does not.
        if ( hp < monsterController.MaxHp/2 && monsterController.MonsterType != MonsterType.Normal && SoundManager.Instance.NowBgmId != SOUND_INDEX.bgm_boss_50)
        {
            SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM(SOUND_INDEX.bgm_boss_50);
        }
        // 몬스터 사망 체크
        if ( hp <= 0 ) {
            switch(monsterController.MonsterType) {
                case MonsterType.Normal:
                    SoundManager.Instance.PlaySound(SOUND_INDEX.se_monster_destroy);
                    break;
                case MonsterType.StageBoss:
                    SoundManager.Instance.PlaySound(SOUND_INDEX.se_boss_destroy_01);
                    break;
                case MonsterType.ZoneBoss:
                    SoundManager.Instance.PlaySound(SOUND_INDEX.se_boss_destroy_01);
                    break;
                case MonsterType.MultiBoss:
                    SoundManager.Instance.PlaySound(SOUND_INDEX.se_boss_destroy_02);
                    break;
            }

            // A multi boss does not die at 0 HP. A group boss is pushed into the GROGGY state
            // instead, and any other multi boss gets nothing here.
            if ( monsterController.MonsterType != MonsterType.MultiBoss ) {
                if (!Singletone<UserDataManager>.Instance.IsTutorialDone())
                {
                    TutorialManager tutorialManager = SingletoneMonobehaviour<TutorialManager>.Instance;
                    StageMapController stageMapController = InGameManager.Instance.StageMapController;
                    // In the tutorial stage on wave index 1, a dying monster is held at 1 HP while
                    // at least one listed monster is not yet in the Run state.
                    if (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.WAVE_2) && WaveIndex == 1 && !tutorialManager.IsFinish(TutorialPhase.STAGE_1_WAVE_2) && GetLivingMonstersCount() < monsterList.Count)
                    {
                        // 사망처리 중지하고 1로 둠
                        monsterController.Hp = 1;
                        return;
                    }
                }

                // 몬스터 사망 처리
                monsterController.Die(OnFinishDie);
            } else if ( monsterController is MonsterGroupController ) {
                ( (MonsterGroupController)monsterController ).AddNextGroupState( MonsterGroupState.GROGGY );
            }
        }
    }

    private void OnFinishDie()
    {
        // When the tutorial is not booted, reaching one of the listed stage and wave pairs boots
        // it.
        if (!SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            TutorialManager tutorialManager = SingletoneMonobehaviour<TutorialManager>.Instance;
            StageMapController stageMapController = InGameManager.Instance.StageMapController;
            WaveController wavecontorller = stageMapController.CurrentWaveController;
            if ((stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.WAVE_2) && stageMapController.CurrentWaveIndex == 1) ||
                (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.WAVE_2) && stageMapController.CurrentWaveIndex == 2) ||
                (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.GATE_AND_CHARACTER) && stageMapController.CurrentWaveIndex == 2) ||
                (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.CHARACTER_SKILL) && stageMapController.CurrentWaveIndex == 2) ||
                (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.WARP_AND_EVADE) && stageMapController.CurrentWaveIndex == 2) ||
                (stageMapController.StageId == tutorialManager.GetTutorialStageId(TutorialPhase.STAGE_1_BOSS_AND_MIRACLE) && stageMapController.CurrentWaveIndex == 0))
            {
                SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
            }
        }
        // This runs each time a death finishes, so only the last monster to die gets past this
        // check and reaches the clear callback.
        foreach ( MonsterController monsterController in _monsterList ) {
            if ( monsterController.IsLive ) {
                return;
            }
        }

        // 웨이브 다 깼을 때 콜백 처리
        if ( SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot() == false ) {
            // While a tutorial is booted the clear is not fired here; ExecuteOnClear lets other
            // code fire it later.
            Util.Invoke( _onClear );
        }
    }

    public void ExecuteOnClear()
    {
        Util.Invoke( _onClear );
    }

    private void Start()
    {

    }

    private void OnDestroy()
    {
        // 씬이 끝나면 ResourceManager는 modified 되기 때문에 예외(?) 처리.
        if ( ResourceManager.isValid ) {
            Release();
        }
    }

    /// <summary> 웨이브가 활성화되었을 때 호출할 함
    /// </summary>
    public void SetActive( bool isActive )
    {
        // Hides or shows the wave object and its gimmick and monster roots together.
        gameObject.SetActive( isActive );
        if ( _gimmicks != null ) {
            _gimmicks.gameObject.SetActive( isActive );
        }
        if ( _monsters != null ) {
            _monsters.gameObject.SetActive( isActive );
        }
    }

    /// <summary> 웨이브가 활성화되었을 때 호출할 함수(몬스터 생성과는 별개)
    /// </summary>
    public void SetActive( bool isActive, System.Action onFinishWaveStartEffect )
    {
        SetActive( isActive );
        // Deactivating only hides the wave. Activating also plays the intro effect, whose end
        // calls onFinishWaveStartEffect.
        if ( isActive == false ) {
            return;
        }

        switch ( _waveType ) {
            case MonsterType.Normal:
                SoundManager.Instance.PlayBGM(SOUND_INDEX.se_wave);
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(WaveEffectName, "UI", Vector3.zero, onFinishWaveStartEffect);
                break;
            case MonsterType.StageBoss:
            case MonsterType.ZoneBoss:
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_boss_encounter", "UI", Vector3.zero, onFinishWaveStartEffect);
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_boss_warnning);
                break;
            case MonsterType.MultiBoss:
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_boss_encounter", "UI", Vector3.zero, onFinishWaveStartEffect);
                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_boss_warnning);
                break;
        }
        if (InGameManager.Instance.StageMapController != null)
        {
            // After the intro sound, the stage BGM is chosen from the stage id and this wave's
            // index.
            Util.PlayStageBgm(InGameManager.Instance.StageMapController.StageId, WaveIndex);
        }
    }

    /// <summary> 대상 웨이브의 몬스터들을 생성시킨다.
    /// </summary>
    public void SpawnAllMonsters( System.Action onFinishSpawn )
    {
        // Does nothing while the wave is inactive in the hierarchy, and in that case onFinishSpawn
        // is never called.
        if ( gameObject.activeInHierarchy == false ) {
            return;
        }
        ActiveMonsters( onFinishSpawn );
    }

    /// <summary> 웨이브에 대기중인 몬스터들을 활성화시킨다.
    /// </summary>
    private void ActiveMonsters( System.Action onFinishSpawn )
    {
        // Regular monsters start 0.3 s apart in list order: the first at 0, the second at 0.3, the
        // third at 0.6. The delay grows even past boss entries.
        float time = 0.0f;
        bool isFirst = true;
        // The boss is reset and picked again from the first monster, so GetBossPos follows this
        // spawn.
        _bossMonsterController = null;
        foreach ( MonsterController monsterController in _monsterList ) {
            // In a multi-boss wave the first monster becomes the boss, every group spawns its next
            // parts, and the callback runs at once. Any later monsters go through the regular
            // branch.
            if ( _waveType == MonsterType.MultiBoss && isFirst ) {
                 _bossMonsterController = monsterController;
                _monsterGroupList.ForEach( group => group.SpawnNextParts() );
                Util.Invoke( onFinishSpawn );
            } else if ( _waveType == MonsterType.ZoneBoss && isFirst ) {
                _bossMonsterController = monsterController;
                static_monster_item monster_data = Singletone<DataTableManager>.Instance.monster_master_DataTable.GetData( monsterController.MonsterId );
                if ( monster_data != null ) {
                    // The element id selects the boss battle sound; ids 1, 4 and 6 have one, and
                    // the others stay silent.
                    switch (monster_data.elemental_id ) {
                        case 1:
                            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_boss_battle_fire);
                            break;
                        case 2: // water
                            break;
                        case 3: // earth
                            break;
                        case 4: // wind
                            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_boss_battle_thunder);
                            break;
                        case 5: // light
                            break;
                        case 6:
                            SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_boss_battle_dark);
                            break;
                    }
                }

                // The zone boss plays and gets its skill condition enabled only after the summon
                // effect ends, and then onFinishSpawn runs.
                SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(monsterController.EffectList.GetEffectName(EEffectType.MONSTER_SUMMONS), Vector3.zero, () => {
                    _bossMonsterController.Play();
                    _bossMonsterController.SetActiveSkillContition(true);
                    Util.Invoke(onFinishSpawn); }
                );
            } else {
                MonsterController controller = monsterController;
                // Only the first monster carries onFinishSpawn, so the callback fires when the
                // first spawn effect ends, not the last.
                System.Action callbackFinish = isFirst ? onFinishSpawn : null;

                SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_enemy_appear);
                StartCoroutine( DelayPlay( time, () =>
                { 
                    controller.Play( "prefab_eff_character_spawn", () => 
                    {
                        controller.PlaySpawn();
                        Util.Invoke( callbackFinish );
                    }); 
                } ) );
            }
            isFirst = false;
            time += 0.3f;
        }
    }

    private IEnumerator DelayPlay( float delayTime, System.Action action )
    {
        yield return new WaitForSeconds( delayTime );
        Util.Invoke( action );
    }

    /// <summary> 리소스 해제
    /// </summary>
    public void Release()
    {
        // Gimmick objects are handed back to the ResourceManager, and both gimmick lists are
        // emptied together to keep them parallel.
        foreach ( var gimmick in _gimmickList ) {
            ResourceManager.Instance.Release( gimmick );
        }
        _gimmickList.Clear();
        _gimmickControllers.Clear();
        foreach ( MonsterController monsterController in _monsterList ) {
            RemoveMonster( monsterController );
        }

        _monsterList.Clear();
        _monsterGroupList.Clear();
    }

    /// <summary> 몬스터를 제거한다.
    /// </summary>
    /// <param name="monsterController"></param>
    private void RemoveMonster( MonsterController monsterController )
    {
        if ( monsterController == null ) {
            return;
        }

        // The handler is detached before Release, so a released monster no longer reaches
        // OnChangeMonsterHp.
        monsterController.OnChangeHpEvent -= OnChangeMonsterHp;
        monsterController.Release();
    }

    public void StartWave()
    {
        foreach ( MonsterController monster in _monsterList ) {
            monster.SetMonsterState( MonsterState.Run );
        }
        // Starting the wave boots the tutorial if it is not already booted.
        if ( SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot() == false ) {
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }
    }

    public Transform GetBossPos()
    {
        // With no boss, the wave's own transform is returned. For a group boss its center position
        // is used; otherwise it is the boss's own transform.
        if ( _bossMonsterController == null ) {
            return transform;
        }
        MonsterGroupController controller = _bossMonsterController as MonsterGroupController;
        if ( controller == null ) {
            return _bossMonsterController.transform;
        }
        return controller.GetCenterPos();
    }
}
