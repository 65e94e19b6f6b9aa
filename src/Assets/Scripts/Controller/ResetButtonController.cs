/*
 * Resets the ball position on pointer down, and does nothing while no InGameManager instance
 * exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ResetButtonController : MonoBehaviour , IPointerDownHandler {
	void IPointerDownHandler.OnPointerDown(PointerEventData iEventData) {
		InGameManager inGameManager = InGameManager.Instance;
		if(inGameManager == null) {
			return;
		}
		inGameManager.ResetBallPosition();
	}
}
