/*
 * Forwards animation-event calls and 2D physics callbacks from this object to the
 * MonsterController it belongs to, and relays Ready and Finish to the active gimmick manager only
 * when that manager is a multi-boss. Awake fills the controller reference from the parents when it
 * is not set in the inspector, so every forwarding method still null-checks it.
 */
using UnityEngine;

public class MonsterControllerLinker : MonoBehaviour , MonsterActionInterface {
	[SerializeField]
	private MonsterController _monsterController;

	public MonsterController MonsterController {
		get {
			return _monsterController;
		}
	}

	public void Attack() {
		if(_monsterController != null) {
			_monsterController.Attack();
		}
	}

	public void Hit() {
		
	}

	public void Ready() {
		if(InGameManager.Instance.StageMapController.activeGimmickManager != null && InGameManager.Instance.StageMapController.activeGimmickManager.isMultiBoss) {
			InGameManager.Instance.StageMapController.activeGimmickManager.globalAttackReady(); 
		}
	}

	public void Finish() {
		if(InGameManager.Instance.StageMapController.activeGimmickManager != null && InGameManager.Instance.StageMapController.activeGimmickManager.isMultiBoss) {
			InGameManager.Instance.StageMapController.activeGimmickManager.globalAttackFinish();
		}
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		if(_monsterController != null) {
			_monsterController.CollisionEnter2D(collision);
		}
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if(_monsterController != null) {
			_monsterController.TriggerEnter2D(col);
		}
	}

	/// <summary>
	/// GetComponentInParent also checks this object itself before its ancestors.
	/// </summary>
	private void Awake() {
		if(_monsterController == null) {
			_monsterController = GetComponentInParent<MonsterController>();
		}
	}
}
