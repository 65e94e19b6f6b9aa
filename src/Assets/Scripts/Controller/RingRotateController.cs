/*
 * Spins this object in world space each frame from the force set by SetForce, scaled by game delta
 * time and a speed of 20.
 */
using UnityEngine;

public class RingRotateController : MonoBehaviour {
	private Vector3 _force = Vector3.left;
	private Vector3 _forwordForce = Vector3.zero;

	private float mSpeed = 20f;

	public void SetForce(Vector3 force) {
		_force = force;
		// The forward part equals the force's length, so a force of (3,4,0) adds (0,0,5).
		_forwordForce = Vector3.forward * _force.magnitude;
	}
	private void Update() {
		Vector3 moveSpeed = (_force + _forwordForce) * InGameManager.Instance.DeltaTime * mSpeed;
		if(moveSpeed.sqrMagnitude < Mathf.Epsilon) {
			return;
		}
		transform.Rotate(moveSpeed.y, moveSpeed.z, moveSpeed.x, Space.World);
	}
}
