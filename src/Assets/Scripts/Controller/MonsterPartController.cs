/*
 * One part of a grouped monster. Instead of animating itself, it queues ATTACK or DAMAGE, each
 * followed by IDLE, on the MonsterGroupController set through SetMonsterGroupContoller. It also
 * switches between its normal, damaged and hit meshes, with IsDamaged choosing the resting mesh.
 */
using UnityEngine;
using System.Collections;

public class MonsterPartController : MonsterController {
	[SerializeField]
	private GameObject _normalMesh;
	[SerializeField]
	private GameObject _damagedMesh;

	[SerializeField]
	private GameObject _hitNormalMesh;
	[SerializeField]
	private GameObject _hitDamagedMesh;

	private bool _isDamaged;
	public bool IsDamaged {
		get {
			return _isDamaged;
		}
		set {
            _isDamaged = value;

            Util.NullCheckSetActive(_normalMesh, !_isDamaged);
            Util.NullCheckSetActive(_damagedMesh, _isDamaged);
        }
	}

	private MonsterGroupController _monsterGroupController;
	private Transform _centerPos;

    /// <summary>
    /// The skill id is recorded, but the group controller plays the animation. The call logs and
    /// stops when no group is set.
    /// </summary>
    protected override void Attack(SkillCondition aSkillCondition) {
		if(_monsterGroupController == null) {
			JJDebug.LogError("MonsterGroupController is NULL.");
			return;
		}
        mCurrentSkillID = aSkillCondition.Id;
        _monsterGroupController.AddNextGroupState(MonsterGroupState.ATTACK, aSkillCondition.AnimationType);
		_monsterGroupController.AddNextGroupState(MonsterGroupState.IDLE);
    }
    
    /// <summary>
    /// The first time an undamaged part reaches zero HP, one DAMAGE is queued unless a DAMAGE is
    /// already current or pending. Any other HP change flashes the hit mesh.
    /// </summary>
    protected override void CheckHp(int hp) {
		if(hp <= 0 &&
			IsDamaged == false &&
            _monsterGroupController.IsReservedState(MonsterGroupState.DAMAGE) == false &&
            _monsterGroupController.GroupState != MonsterGroupState.DAMAGE) {
			SetActiveSkillContition(false);
			_monsterGroupController.AddNextGroupState(MonsterGroupState.DAMAGE);
			_monsterGroupController.AddNextGroupState(MonsterGroupState.IDLE);
		} else {
			StopCoroutine(ShowHitEffect());
			StartCoroutine(ShowHitEffect());
		}
    }

	private IEnumerator ShowHitEffect() {

        Util.NullCheckSetActive(_normalMesh, false);
        Util.NullCheckSetActive(_damagedMesh, false);
		if(IsDamaged) {
            Util.NullCheckSetActive(_hitDamagedMesh, true);
        } else {
            Util.NullCheckSetActive(_hitNormalMesh, true);
		}

		// After 0.2 s the resting mesh is chosen from IsDamaged as it stands then.
		yield return new WaitForSeconds(0.2f);

        Util.NullCheckSetActive(_hitNormalMesh, false);
        Util.NullCheckSetActive(_hitDamagedMesh, false);
        Util.NullCheckSetActive(IsDamaged ? _damagedMesh : _normalMesh, true);
    }

	public void SetMonsterGroupContoller(MonsterGroupController monsterGroupController) {
		_monsterGroupController = monsterGroupController;
	}
    protected override void Awake() {
        base.Awake();
		// Uses the center marker, moved 4 units up, when it exists, and this transform otherwise.
		_centerPos = transform.FindChild("Multi_Boss_Behemoth/center");
		if(_centerPos == null) {
			_centerPos = transform;
		} else {
			_centerPos.localPosition = new Vector3(0, 4f, 0);
		}
	}

	public Transform GetCenterPos() {
		return _centerPos;
	}
}
