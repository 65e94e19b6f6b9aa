using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 멀티 보스 스테이지의 전체 공격 : 준비되면 홀 위치를 보여주고, 공격이 끝나면 숨긴다
/// </summary>
public class ActiveGimmickManager : MonoBehaviour {
	private bool mIsMultiBoss;

	public bool isMultiBoss {
		get {
			return mIsMultiBoss;
		}
		set {
			mIsMultiBoss = value;
		}
	}

	public void globalAttackReady() {
		setActiveHoles(true);
	}

	public void globalAttackFinish() {
		setActiveHoles(false);
	}

	private void setActiveHoles(bool isActive) {
		List<GameObject> holdPositionList = GetComponent<StageGimmickPosition>().holdPositionList;
		foreach(GameObject hole in holdPositionList) {
			hole.SetActive(isActive);
		}
	}
}
