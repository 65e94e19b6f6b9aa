/*
 * Runs per-frame input handling: the Escape key is passed to the back-button event unless blocked,
 * and a left click outside lobby or game layers does nothing, while inside them it spawns a touch
 * effect and advances any running tutorial. The popup camera is cached by object name in Start and
 * again in refresh. Back-key blocking is a flag plus a countdown that Update lifts on its own.
 */
using UnityEngine;

public class InputManager : SingletoneMonobehaviour<InputManager>
{
	private Camera _comPopupCamera = null;

	/// <summary>
	/// Counted down in Update only while the back key is disabled.
	/// </summary>
	private float _remainBlockBackButtonTime = 0.0f;

	public string strEffect_UITouch = "prefab_eff_ui_touch";
	public string strEffect_IngameTouch = "prefab_eff_ui_ingametouch";

	void Start() {
		GameObject goPopupCamera = GameObject.Find("Popup Effect Camera");
		_comPopupCamera = goPopupCamera.GetComponent<Camera>();
	}

	public void refresh(){
		GameObject goPopupCamera = GameObject.Find("Popup Effect Camera");
		// If no object has that name, the previously cached camera is kept.
		if(goPopupCamera == null) return;
		_comPopupCamera = goPopupCamera.GetComponent<Camera>();
	}

	private bool _isEnableBackButton = true;

	/// <summary>
	/// 외부에서 백버튼 이벤트를 받을 때 사용.
	/// 개별로 백버튼 이벤트를 처리하는 객체에서는 이벤트 핸들러를 추가해서 사용. 
	/// </summary>
	public static event System.Action OnClickBackButtonEvent = null;

	/// <summary>
	/// 백버튼 반응 여부 설정 (기본값 true)
	/// <para>3초 이상 false일시 강제로 true로 설정</para>
	/// </summary>
	/// <param name="isEnable">Is enable.</param>
	public void SetEnableBackButton(bool isEnable) {
		this._isEnableBackButton = isEnable;
		// Disabling arms a 3-second timer: at 0.5 seconds per frame, Update re-enables the key
		// after six frames.
		_remainBlockBackButtonTime = (this._isEnableBackButton) ? 0.0f : 3.0f;
	}

	void OnDisable() {
		// Keeps the back key from staying blocked across a disable and re-enable.
		this._isEnableBackButton = true;
	}

	void Update() {
		if(!_isEnableBackButton) {
			_remainBlockBackButtonTime -= Time.deltaTime;
			if(_remainBlockBackButtonTime <= 0.0f) {
				this._isEnableBackButton = true;
			}
		}

		if(_isEnableBackButton && Input.GetKeyDown(KeyCode.Escape) && OnClickBackButtonEvent != null) {
			// Only the last entry in the invocation list runs, so earlier subscribers get no call
			// for this press.
			System.Delegate[] handlers = OnClickBackButtonEvent.GetInvocationList();
			((System.Action)handlers[handlers.Length - 1])();
		}

		if(SingletoneMonobehaviour<SceneControl>.Instance != null && _comPopupCamera != null && Input.GetMouseButtonDown(0))
		{
			// The click is taken as an offset from the camera's position with z dropped, and used
			// as a local position under the parent named below.
			Vector3 cuPos = _comPopupCamera.ScreenToWorldPoint(Input.mousePosition) - _comPopupCamera.transform.position;
			cuPos.z = 0f;
			string strURL = null;
			string strParentName = "Popup Effect";
			// Outside the game state, only the lobby layer shows a touch effect; anywhere else the
			// method returns, which also skips the tutorial step.
			if(SingletoneMonobehaviour<SceneControl>.Instance.sceneState != SceneState.InGame)
			{
				if(GameSceneController.Instance != null && GameSceneController.Instance.CurrentLayer == SceneLayerType.LOBBY)
				{
					strURL = strEffect_UITouch;
				}
				else
				{
					return;
				}
			}
			else if(SingletoneMonobehaviour<SceneControl>.Instance.sceneState == SceneState.InGame)
			{
				strURL = strEffect_IngameTouch;
			}
			GameObject goEffect = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition(strURL, strParentName, cuPos, null);
			if(goEffect != null)
			{
				goEffect.GetComponent<EffectController>().LifeTime = 2f;
			}

			TutorialManager instance = SingletoneMonobehaviour<TutorialManager>.Instance;
			// A tap advances the tutorial only while it is booted and its controller is not
			// delaying.
			if(instance != null  &&  instance.IsBoot()  &&  instance.InstanceController.IsDelay == false)
			{
				TutorialView.TutorialVisible visible = instance.InstanceView.GetCurrentVisible();
				if(visible == TutorialView.TutorialVisible.CharacterMessage)
				{
					// The first tap ends the typing; a later tap calls Feedback.
					if(instance.InstanceController.IsTyping == false) {
						instance.Feedback();
					}
					else {
						instance.InstanceView.OnRequestTypingEnd();
					}
				}
				else if(visible == TutorialView.TutorialVisible.Narration  ||  visible == TutorialView.TutorialVisible.NarrationInvisibleSkip)
				{
					NarrationTextController narration = instance.InstanceView.GetNarration();
					// As with character messages, an unfinished narration is skipped first and
					// only a completed one advances.
					if(narration.GetIsCompleteTyping() == false) {
						narration.OnRequestTypingSkip();
					}
					else {
						instance.Feedback();
					}
				}
				else {
					instance.Feedback();
				}
			}
		}
	}
}
