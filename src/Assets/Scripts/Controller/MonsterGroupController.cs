/*
 * Drives a multi-part monster as one unit through a queue of group states. Parts register through
 * AddParts, and their attacks, damage and HP changes queue states such as SPAWN, ATTACK, DAMAGE
 * and RETURN through AddNextGroupState. SetGroupState starts each state's animation on the first
 * active part, and the animation's completion callback calls ChangeNextGroupState, which pulls the
 * next queued entry or falls back to IDLE. Update leaves IDLE or S_IDLE once something is queued,
 * and it times the groggy bonus window, after which balls are stopped and the wave is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterGroupController : MonsterController {
	/// <summary>
	/// One current or queued state. Param depends on the state: an int[] of {monsterId,
	/// monsterState} for SPAWN and an int skill number for ATTACK. OnFinishAction runs when
	/// ChangeNextGroupState leaves the state.
	/// </summary>
	private class MonsterGroupStateData {
		public MonsterGroupState State;
		public object Param;
		public System.Action OnFinishAction;
		public MonsterGroupStateData(MonsterGroupState state, object param, System.Action onFinishAction) {
			State = state;
			Param = param;
			OnFinishAction = onFinishAction;
		}
	}

	[SerializeField]
	private GameObject _selfParts;
	private MonsterGroupStateData _currentGroupStateData;
	private List<MonsterPartController> _partsList = new List<MonsterPartController>();
	/// <summary>
	/// A FIFO of pending states, where index 0 runs next.
	/// </summary>
	private List<MonsterGroupStateData> _groupStateDatas = new List<MonsterGroupStateData>();
	/// <summary>
	/// The hit counter and the next two fields belong to the groggy bonus window that
	/// PlayGroggyState opens.
	/// </summary>
	private int _groggyHitCount = 0;
	private float _remainGroggyTime;
	private bool _isPlayBonusGame = false;
	public MonsterGroupState GroupState {
		get {
			return _currentGroupStateData == null ? MonsterGroupState.NONE : _currentGroupStateData.State;
		}
	}
	public bool IsReservedState(MonsterGroupState state) {
		foreach(MonsterGroupStateData stateData in _groupStateDatas) {
			if(stateData.State == state) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts the state at once when nothing is running or the current state is a resting one
	/// (IDLE, S_IDLE or NONE), and otherwise queues it. A trailing queued IDLE or S_IDLE is dropped
	/// first, so the queue [ATTACK, IDLE] plus DAMAGE becomes [ATTACK, DAMAGE].
	/// </summary>
	public void AddNextGroupState(MonsterGroupState state, object param = null, System.Action onFinishAction = null) {
		MonsterGroupStateData stateData = new MonsterGroupStateData(state, param, onFinishAction);

		if(_currentGroupStateData == null || 
			_currentGroupStateData.State == MonsterGroupState.IDLE ||
			_currentGroupStateData.State == MonsterGroupState.S_IDLE ||
			_currentGroupStateData.State == MonsterGroupState.NONE) {
			SetGroupState(stateData);
		}else {
			if(_groupStateDatas.Count > 0) {
				MonsterGroupStateData prevStateData = _groupStateDatas[_groupStateDatas.Count - 1];
				if(prevStateData.State == MonsterGroupState.IDLE || prevStateData.State == MonsterGroupState.S_IDLE) {
					_groupStateDatas.RemoveAt(_groupStateDatas.Count - 1);
				}
			}
			_groupStateDatas.Add(stateData);
		}
	}
	public void ClearNextGroupState() {
		_groupStateDatas.Clear();
	}
	/// <summary>
	/// SPAWN, ATTACK, HIT, DAMAGE and RETURN hand ChangeNextGroupState to an animation callback.
	/// IDLE and S_IDLE stay until Update finds queued work, and GROGGY moves on to PlayGroggyState.
	/// </summary>
	private void SetGroupState(MonsterGroupStateData stateData) {
		_currentGroupStateData = stateData;
		JJDebug.Log("Change State : " + _currentGroupStateData.State);
		switch(_currentGroupStateData.State) {
		case MonsterGroupState.NONE:
			break;
		case MonsterGroupState.SPAWN:
			int[] param = _currentGroupStateData.Param as int[];
			int monsterId = param[0];
			int monsterState = param[1];

			SetActive(true);
			if(_selfParts != null) {
				_selfParts.SetActive(MonsterId == monsterId);
			}
			foreach(MonsterPartController partController in _partsList) {
				if(partController.MonsterId == monsterId) {
					partController.SetActive(true);
					// A monsterState of 1 means undamaged, and any other value shows the damaged
					// mesh.
					partController.IsDamaged = monsterState != 1;
					partController.SetActiveSkillContition(true); 
					partController.Play(null);
					// The current ball, paused by RETURN, resumes when the spawn animation ends.
					partController.PlaySpawn(()=> {
						InGameManager.Instance.CurrentBallController.Resume();
						ChangeNextGroupState();
					});
				}else {
					partController.SetActive(false);
				}
			}
			break;
		case MonsterGroupState.IDLE:
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActive(true);
					partController.PlayAnimation(AnimationType.Idle);
					partController.SetActiveSkillContition(true);
					break;
				}
			}
			break;
		case MonsterGroupState.ATTACK:
			// A value of 1 or 2 selects Skill_1 or Skill_2, and any other value falls back to
			// Skill_3.
			int skillNum = (int)_currentGroupStateData.Param;

			AnimationType type;
			if(skillNum == 1) {
				type = AnimationType.Skill_1;
			}else if(skillNum == 2){
				type = AnimationType.Skill_2;
			}else {
				type = AnimationType.Skill_3;
			}

			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActiveSkillContition(false);
					partController.PlayAnimation(type, ChangeNextGroupState);
					break;
				}
			}
			break;
		case MonsterGroupState.HIT:
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActiveSkillContition(false);
					partController.PlayAnimation(AnimationType.Hit, ChangeNextGroupState);
					break;
				}
			}
			break;
		case MonsterGroupState.DAMAGE:
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActiveSkillContition(false);
					partController.PlayAnimation(AnimationType.Damage, ChangeNextGroupState);
					break;
				}
			}
			break;
		case MonsterGroupState.RETURN:
			GameObject instance = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_multiboss_partmove", "UI", Vector3.zero);
			if(instance != null) {
				EffectController researchHoldingEffect = instance.GetComponent<EffectController>();
				if(researchHoldingEffect != null) {
					researchHoldingEffect.LifeTime = 1f;
				}
			}
			SetActive(true);
			if(_selfParts != null) {
				_selfParts.SetActive(false);
			}
			// Set when an active part will call back through Return.
			bool isChangeNextState = false;
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					InGameManager.Instance.CurrentBallController.Pause();
					partController.SetActiveSkillContition(false);
					isChangeNextState = true;
					partController.Play(null);
					partController.Return(()=> {
						ChangeNextGroupState();
					});
				} else {
					partController.SetActive(false);
				}
			}
			// With no active part nothing calls back, so ChangeNextGroupState is passed to
			// Util.Invoke directly.
			if(isChangeNextState == false) {
				Util.Invoke(ChangeNextGroupState); 
			}
			break;
		case MonsterGroupState.S_IDLE:
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActive(true);
					partController.PlayAnimation(AnimationType.S_Idle);
					partController.SetActiveSkillContition(false);
					break;
				}
			}
			break;
		case MonsterGroupState.GROGGY:
			GameObject effectInstance = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_behemoth_touchme", "UI", Vector3.zero);
			if(effectInstance != null) {
				EffectController researchHoldingEffect = effectInstance.GetComponent<EffectController>();
				if(researchHoldingEffect != null) {
					researchHoldingEffect.LifeTime = 1f;
				}
			}
			// Kept false until the Spawn animation in PlayGroggyState ends, so the Update
			// countdown cannot start early.
			_isPlayBonusGame = false;
			foreach(MonsterPartController partController in _partsList) {
				if(partController.IsActive) {
					partController.SetActive(true);
					partController.PlayAnimation(AnimationType.Dead, PlayGroggyState);
					partController.SetActiveSkillContition(false);
					break;
				}
			}
			InGameManager.Instance.CurrentBallController.Resume();
			foreach(BallController ballController in InGameManager.Instance.BallControllers) {
				// Skips empty slots, balls already in play and dead balls.
				if(ballController == null || ballController.IsActive == true || ballController.IsLive == false) {
					continue;
				}
				InGameScene.Instance.InGameUi.SetLockSkillButton(ballController.Index, true);
				InGameManager.Instance.SpawnBall(ballController, null);
			} 
			break;
		}
	}

	/// <summary>
	/// Swaps every part for the group's own mesh. After its Spawn animation, it opens a 3-second
	/// window with the hit counter reset.
	/// </summary>
	private void PlayGroggyState() {
		foreach(MonsterPartController partController in _partsList) {
			partController.SetActive(false);
		}
		_selfParts.SetActive(true);
		PlayAnimation(AnimationType.Spawn, ()=> {
			_groggyHitCount = 0;
			_remainGroggyTime = 3f;
			_isPlayBonusGame = true;
			PlayAnimation(AnimationType.Idle);
		});
	}
	/// <summary>
	/// Runs the finished state's callback and then takes the oldest queued state. An empty queue
	/// falls back to IDLE unless a state became current in the meantime.
	/// </summary>
	private void ChangeNextGroupState() {
		JJDebug.Log("Call Change Next State");
		if(_currentGroupStateData != null) {
			Util.Invoke(_currentGroupStateData.OnFinishAction);
			_currentGroupStateData = null;
		}
		if(_groupStateDatas.Count > 0) {
			MonsterGroupStateData stateData = _groupStateDatas[0];
			_groupStateDatas.RemoveAt(0);

			SetGroupState(stateData);
		}else {
			if(_currentGroupStateData == null) {
				SetGroupState(new MonsterGroupStateData(MonsterGroupState.IDLE, null, null));
			}
		}
	}

	protected override void OnChangeState(MonsterState state) {
		foreach(MonsterPartController partController in _partsList) {
			partController.SetMonsterState(state);
		}
	}

	/// <summary>
	/// Leaves the part list empty until AddParts registers parts again.
	/// </summary>
	public override void Release() {
		base.Release();
		foreach(MonsterPartController partController in _partsList) {
			partController.Release();
		}
		_partsList.Clear();
	}


	/// <summary>
	/// The back-reference lets the part queue its ATTACK and DAMAGE states here.
	/// </summary>
	public void AddParts(MonsterPartController controller) {
		if(controller == null) {
			JJDebug.LogError("MonsterPartController is NULL.");
			return;
		}

		_partsList.Add(controller); 
		controller.OnDamageEvent += OnDamageParts;
		controller.OnChangeHpEvent += OnChangeHpParts;
		controller.SetMonsterGroupContoller(this);
	}

	/// <summary>
	/// Part damage is applied again to the group itself, so the group's HP drops with each part
	/// hit.
	/// </summary>
	private void OnDamageParts(BaseUnit baseUnit, Damage damage) {
		if(_currentGroupStateData.State == MonsterGroupState.GROGGY) {
			_groggyHitCount++;
		}
		Damage(damage, false, Vector3.zero);
	}

	/// <summary>
	/// A part that reaches zero HP while the group lives is returned, and when RETURN finishes
	/// SpawnNextParts brings in the next living part.
	/// </summary>
	private void OnChangeHpParts(BaseUnit baseUnit, int hp) {
		if(hp <= 0 && IsLive) {
			ReturnParts(SpawnNextParts);
		}
	}

	/// <summary>
	/// Picks the first living part in registration order and spawns it undamaged (state 1). It does
	/// nothing if no part is alive.
	/// </summary>
	public void SpawnNextParts() {
		foreach(MonsterPartController partController in _partsList) {
			if(partController.IsLive) {
				SpawnParts(partController.MonsterId, 1);
				return;
			}
		}
	}

	public void SpawnParts(int monsterId, int monsterState) {
		AddNextGroupState(MonsterGroupState.SPAWN, new int[] { monsterId, monsterState });
		// SetGroupState does not read the IDLE param.
		AddNextGroupState(MonsterGroupState.IDLE, monsterId);
	}

	public void ReturnParts(System.Action onFinishReturn) {
		AddNextGroupState(MonsterGroupState.RETURN, null, onFinishReturn);
		AddNextGroupState(MonsterGroupState.S_IDLE);
	}

	/// <summary>
	/// This check is how queued entries start after a resting state.
	/// </summary>
	protected override void Update() {
		base.Update();
		if(_currentGroupStateData != null) {
			if(_currentGroupStateData.State == MonsterGroupState.IDLE ||
				_currentGroupStateData.State == MonsterGroupState.S_IDLE) {
				if(_groupStateDatas.Count > 0) {
					ChangeNextGroupState();
				}
			}
		}


		if(_currentGroupStateData != null &&
			_currentGroupStateData.State == MonsterGroupState.GROGGY &&
			_isPlayBonusGame == true) {
			// Example: 3 s at about 0.016 s per frame ends after roughly 188 frames. FINISH is
			// written in place, so neither branch of Update fires again.
			_remainGroggyTime -= Time.deltaTime;
			if(_remainGroggyTime <= 0) {
				_isPlayBonusGame = false;
				InGameScene.Instance.InGameUi.Close();
				foreach(BallController ballController in InGameManager.Instance.BallControllers) {
					if(false == ballController.IsActive) {
						continue;
					}
					SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByWorldPosition("prefab_return", ballController.Ball.Position);
					ballController.Stop();
					ballController.Ball.Pause();
				}
				_currentGroupStateData.State = MonsterGroupState.FINISH;
				InGameManager.Instance.StageMapController.CurrentWaveController.ExecuteOnClear();
			}
		}
	}

	/// <summary>
	/// Falls back to this transform when no part is active.
	/// </summary>
	public Transform GetCenterPos() {
		foreach(MonsterPartController partController in _partsList) {
			if(partController.IsActive) {
				return partController.GetCenterPos();
			}
		}
		return transform;
	}
}
