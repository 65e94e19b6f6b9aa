/*
 * Singleton that finds the scene's "Main Camera" once in Awake and keeps it for camera effects.
 * ShakeCamera shakes it through iTween. ShakeCamera and the position-based ZoomInCamera do nothing
 * when no camera object was found.
 */
using UnityEngine;
using System.Collections;

public class CameraManager : SingletoneMonobehaviour<CameraManager> {
	private GameObject _inGameCameraObj;
	private Camera _inGameCamera;

	protected override void Awake() {
		base.Awake();
		_inGameCameraObj = GameObject.Find("Main Camera");
		_inGameCamera = _inGameCameraObj.GetComponent<Camera>();
	}

	public Camera InGameCamera { 
		get {
			return _inGameCamera;
		}
	}

	void Update () {
	}

	public void ZoomInCamera(string strCameraName, GameObject objTarget, float fZoomIn, float fTime) {
		GameObject objMainCamera = GameObject.Find(strCameraName);
		if(objMainCamera == null) {
			return;
		}
	}

	public void ZoomInCamera(Vector3 vecTargetPosition, float fZoomIn, float fTime) {
		if(_inGameCameraObj == null) {
			return;
		}

		StartCoroutine(_ZoomInProcess(vecTargetPosition, fZoomIn, fTime));
	}

	public void ShakeCamera(float fShake, float fTime) {
		if(_inGameCameraObj == null) {
			return;
		}

		// The same shake magnitude is applied on both x and y, with fTime as the iTween duration
		// in seconds.
		iTween.ShakePosition(_inGameCameraObj, iTween.Hash("x",fShake, "y", fShake, "time", fTime));
	}

	IEnumerator _ZoomInProcess(Vector3 vecTargetPosition, float fZoomIn, float fTime) {
		yield return null;
	}

}
