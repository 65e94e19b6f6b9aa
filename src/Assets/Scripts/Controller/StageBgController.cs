/*
 * A bumper whose Animator, when present, plays Collision on each hit. A hit while Collision is
 * already playing rebinds the Animator instead.
 */
using UnityEngine;

public class StageBgController : BumperCollision {

	protected Animator _stageAnimator;

	protected override void OnCollisionEnter2D(Collision2D collision) {
		base.OnCollisionEnter2D(collision);
		if(_stageAnimator != null) {
			AnimatorStateInfo currentStateInfo = _stageAnimator.GetCurrentAnimatorStateInfo(0);
			if(currentStateInfo.IsName("Collision") == true) {
				_stageAnimator.Rebind();
			}else {
				_stageAnimator.Play("Collision");
			}
		}
	}


	protected override void Awake() {
		base.Awake();
		_stageAnimator = GetComponent<Animator>();
	}
}
