/*
 * Awake builds lists of hole and random position objects from the HolePos and RandomPos children,
 * and it adds a new ActiveGimmickManager to this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageGimmickPosition : MonoBehaviour {
	private List<GameObject> mHoldPositionList;
	private List<GameObject> mRandomPositionList;
	private ActiveGimmickManager mActiveGimmickManager;

	private void Awake() {
		init();
	}

	public List<GameObject> holdPositionList {
		get {
			return mHoldPositionList;
		}
	}

	public List<GameObject> randomPositionList {
		get {
			return mRandomPositionList;
		}
	}

	public ActiveGimmickManager activeGimmcikManager {
		get {
			return mActiveGimmickManager;
		}
	}

	private void init() {
		mHoldPositionList = new List<GameObject>();
		mRandomPositionList = new List<GameObject>();
		mActiveGimmickManager = gameObject.AddComponent<ActiveGimmickManager>();
		createChildList();
	}

	private void createChildList() {
		Transform holePos = transform.FindChild("HolePos");
		Transform randomPos = transform.FindChild("RandomPos");

		if(holePos != null) {
			holePos.gameObject.SetActive(true);
			randomPos.gameObject.SetActive(true);
		}
		// Expects hole_0 to hole_4 under HolePos and pos0 to pos9 under RandomPos, and activates
		// each one, so a list index matches the child's number. Without HolePos both lists stay
		// empty.
		if(holePos != null) {
			for(int i = 0; i < 10; i++) {
				if(i < 5) {
					mHoldPositionList.Add(holePos.FindChild("hole_" + i).gameObject);
					mHoldPositionList[i].SetActive(true);
				}
				mRandomPositionList.Add(randomPos.FindChild("pos" + i).gameObject);
				mRandomPositionList[i].SetActive(true);
			}
		}
	}
}
