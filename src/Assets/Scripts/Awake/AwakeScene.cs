/*
 * Runs the startup scene as a small state machine. Start initialises the framework, notification
 * and server singletons, fills the tip keys, and then goes straight to the logo state. Each UI
 * panel raises a finish event, which OnEnable wires to a handler, and each handler calls SetState
 * for the next step. The end of the logo starts app initialisation. Its success callback opens the
 * bundle panel (VERSION), or the loading panel (PATCH) when bundles are disabled, and the end of
 * the patch switches to the title scene. Initialisation can instead report an optional or forced
 * update, and the popups for these are built from prefabs under "PopUp Layer".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AwakeScene : MonoBehaviour
{
	/// <summary>
	/// Start fills this from the settings' version string, or hands it to a destroy call when that
	/// string is null.
	/// </summary>
	public Text VersionInfo;

	[SerializeField]
	private BaseTimeOutUI _uiCaution;
	[SerializeField]
	private BaseTimeOutUI _uiDALTALORLogo;
	[SerializeField]
	private Pnl_Loading _pnlLoading;
	[SerializeField]
	private Pnl_Bundle _pnlbundle;
	[SerializeField]
	private Dlg_Awake_Popup _exception_popup;
	[SerializeField]
	private Dlg_Awake_Popup _exception_retry;

	/// <summary>
	/// Kept in fields so the click handlers can close the popup they belong to; each update prompt
	/// overwrites the previous reference.
	/// </summary>
	ConfirmPopUp confirmPopUp;
	YesNoPopUp yesornoPopUp;

	/// <summary>
	/// Holds localisation keys, not display text. Load_Locale appends the full set on each call,
	/// and SetState hands the list to both panels.
	/// </summary>
	private List<string> tips_locale = new List<string>();
	/// <summary>
	/// Keys for the update popups, resolved through TemporaryLocalizeStrings when a popup opens;
	/// they stay empty until Load_Locale runs.
	/// </summary>
	private string noticeTitle		= string.Empty;
	private string needUpdate		= string.Empty;
	private string needForceUpdate	= string.Empty;
	private string ok				= string.Empty;
	private string yes				= string.Empty;
	private string no				= string.Empty;

	private enum AWAKE_STATE {
		CAUTION,
		DALTALOR_LOGO,
		VERSION,
		PATCH
	}
	/// <summary>
	/// Records the last state passed to SetState.
	/// </summary>
	private AWAKE_STATE _state;

	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 익셉션 윈도우 항목
	 */
	private const string KEY_RETRY_TITLE			= "AWAKE_SCENE_NET_CHECK_TITLE";
	/// <summary>
	/// Title and message keys that OpenDialogRetry hands to the retry dialog.
	/// </summary>
	private const string KEY_RETRY_MESSAGE			= "AWAKE_SCENE_NET_RETRY_TEXT";

	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 이벤트 처리 목록
	 */
	private void OnFinishShowDALTALORLogo()
	{
		// Hands AppInitialize the success, update and force-update callbacks, then starts the
		// retrying load coroutine; social service setup runs in the same frame.
		SingletoneMonobehaviour<AppInitialize>.Instance.initializeAwakeScene(onFinishAppInitailizeElement, onNeedUpdate, onNeedForceUpdate);
		StartCoroutine(loadInitailizeElement());
		SingletoneMonobehaviour<SocialServiceManager>.Instance.Initialize();
	}

	private void OnFinishShowCaution()
	{
		// The end of the caution screen leads to the logo and starts the title BGM.
		SetState(AWAKE_STATE.DALTALOR_LOGO);

		SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM(SOUND_INDEX.bgm_title);
	}
	private void OnFinishPatch(bool result)
	{
		// Moves to the title scene whatever the patch result; the bool is not consulted.
		SingletoneMonobehaviour<SceneControl>.Instance.SceneState((int)SceneState.Title);
	}
	private void OnBundleComplete()
	{
		// Reports the finished asset download first, then opens the loading panel for the patch
		// step.
		TrackingBehaviour.Instance.FinishDownloadAssets();
		SetState(AWAKE_STATE.PATCH);
	}

	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 상태 변경
	 */
	private void SetState(AWAKE_STATE state)
	{
		_state = state;
		// Each state opens one UI. VERSION maps to the bundle panel and PATCH to the loading
		// panel, and both get ExceptionCallBack and the tip keys.
		switch (state) {
		case AWAKE_STATE.CAUTION:
			_uiCaution.Open();
			break;
		case AWAKE_STATE.DALTALOR_LOGO:
			_uiDALTALORLogo.Open();
			break;
		case AWAKE_STATE.PATCH:
			_pnlLoading.Open(ExceptionCallBack, tips_locale);
			break;
		case AWAKE_STATE.VERSION:
			_pnlbundle.Open(ExceptionCallBack, tips_locale);
			break;
		}
	}
	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 이벤트 등록 및 해제
	 */
	private void OnEnable()
	{
		// These subscriptions mirror OnDisable. The bundle event depends on DisableBundles in both
		// places, so += and -= only match while that setting stays the same between enable and
		// disable.
		_uiCaution.OnFinishEvent += OnFinishShowCaution;
		_uiDALTALORLogo.OnFinishEvent += OnFinishShowDALTALORLogo;
		if (!BumperSettings.GetInstance().DisableBundles) {
			_pnlbundle.OnFinishBundleEvent += OnBundleComplete;
		}
		_pnlLoading.OnFinishPatchEvent += OnFinishPatch;
		// The event is reached through the class name, so it is static; unsubscribing in OnDisable
		// stops it from holding this scene object after it goes away.
		NotificationManager.OnRegistrationEvent += OnRegistration;
	}
	private void OnDisable()
	{
		_uiCaution.OnFinishEvent -= OnFinishShowCaution;
		_uiDALTALORLogo.OnFinishEvent -= OnFinishShowDALTALORLogo;
		if (!BumperSettings.GetInstance().DisableBundles) {
			_pnlbundle.OnFinishBundleEvent -= OnBundleComplete;
		}
		_pnlLoading.OnFinishPatchEvent -= OnFinishPatch;
		NotificationManager.OnRegistrationEvent -= OnRegistration;
	}
	private void OnRegistration (bool isSuccess, string registrationId)
	{
		// Neither the success flag nor the id is read, so any registration result triggers a
		// notification check.
		SingletoneMonobehaviour<NotificationManager>.Instance.CheckForNotification();
	}

	private void ExceptionCallBack(int errorcode) {
		// Error codes from the panels and from the test server all end up in the same exception
		// popup.
		_exception_popup.Open(errorcode);
	}

	private void Start()
	{
		STFramework.Initialize();
		
		var version_info = BumperSettings.GetInstance().VersionInfo;
		// A null version removes the label; any other string, including an empty one, is shown.
		if(version_info == null) {
			ST.Unity.DestroyGameObject(ref VersionInfo);
		} else {
			VersionInfo.text = version_info;
		}
		
		// runInBackground keeps coroutines such as the load retry going while the app is
		// unfocused, and NeverSleep keeps the screen on.
		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Must run before any SetState, because the panels receive tips_locale and the update
		// popups read the key fields.
		Load_Locale();

		SingletoneMonobehaviour<NotificationManager>.Instance.Init();
		SingletoneMonobehaviour<TestServer>.Instance.Init();
		// Routes server errors into the same popup; InitMessage prepares that popup before any
		// Open below.
		SingletoneMonobehaviour<TestServer>.Instance.Set_Exception_CallBack(ExceptionCallBack);
		_exception_popup.InitMessage();
		
		// isCheckGoogleAccount returns SUCCESS, so this opens the logo state and the CAUTION state
		// is not entered from here. Any value outside the three named ones quits the game.
		switch(isCheckGoogleAccount()) {
		case GoogleAccountStatus.FAILED: _exception_popup.Open(ExceptionDefines.GOOGLE_ACCOUNT_INSPECT_FAIL); break;
		case GoogleAccountStatus.INACCESSIBLE: _exception_popup.Open(ExceptionDefines.GOOGLE_ACCOUNT_INACCESSIBLE); break;
		case GoogleAccountStatus.SUCCESS: SetState(AWAKE_STATE.DALTALOR_LOGO); break;
		default: Util.QuitGame(); break;
		}
	}

	private enum GoogleAccountStatus {
		FAILED = 0,
		SUCCESS = 1,
		INACCESSIBLE = 2
	}
	private GoogleAccountStatus isCheckGoogleAccount() {
		// Returns SUCCESS unconditionally.
		return GoogleAccountStatus.SUCCESS;
	}
	
	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 업데이트
	 */
	private void Update()
	{
	}

	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : 로컬라이즈 가져오기
	 */
	private void Load_Locale()
	{
		// Keys are stored in this order and passed as they are; the panels turn them into text.
		tips_locale.Add("AWAKE_SCENE_TIPS_ELEMENTS_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ELEMENT_DAMEGE_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ELEMENT_DAMEGE_SUMMARY_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHANGE_BALL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHANGE_COOL_TIME_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHARGE_SHOT_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHARGE_SHOT_TYPE_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHARGE_SHOT_PIERCING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHARGE_SHOT_CLIMB_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_CHARGE_SHOT_BURST_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_COMBO_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_COMBO_DAMEGE_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTIVE_SKILL_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTIVE_SKILL_TYPE_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTIVE_SKILL_GAUGE_TUTORIAL");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTIVE_SKILL_EFFECT_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_LEADER_SKILL_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_LEADER_SKILL_TUTORIAL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_AUTO_SKILL_TUTORIAL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_GIMMICK_GAUGE_TUTORIAL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_JUSTICE_SLOT_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_BOSS_WEAK_POINT_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_GROWTH_SYSTEM_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ATTACK_TYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_HPTYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_TECHTYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_SUPPORTTYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_SPEEDTYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_DEFENSETYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_LUCKTYPE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_DAY_EVENT_QUEST_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_PREMIUM_GACHA_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_EQUIPMENT_ITEM_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_EQUIPMENT_ITEM_DETAILS_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_EQUIPMENT_ITEM_SELL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_FRIEND_POINT_GET_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_FRIEND_POINT_USAGE_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTIVE_SKILL_LEVEL_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_VCRYSTAL_REINFORCE_TUTORIAL_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_VCRYSTAL_EFFECT_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_NICKNAME_SETTING_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_ACTING_POWER_RECOVERY_BRIEFING_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_PRESENT_PERIOD_ATTENTION_TEXT");
		tips_locale.Add("AWAKE_SCENE_TIPS_BATTLE_ANNOUNCE_BRIEFING_TEXT");		
		
		// Keys for the update popups: title, the two messages and the three button labels.
		noticeTitle		= "AWAKE_SCENE_WARNING_Attention_TEXT";
		needUpdate		= "AWAKE_SCENE_UPDATE_INFORMATION_TEXT";
		needForceUpdate	= "AWAKE_SCENE_FORCE_UPDATE_INFORMATION_TEXT";
		ok 				= "AWAKE_SCENE_OK_BUTTON_TEXT";
		yes				= "AWAKE_SCENE_YES_BUTTON_TEXT";
		no				= "AWAKE_SCENE_NO_BUTTON_TEXT";
	}

	IEnumerator loadInitailizeElement()
	{
		// While AppInitialize.isLoadSuccess is false, this requests the information again, waits
		// 10 s and starts a fresh copy of itself. For example, if the third request (sent at 20 s)
		// succeeds, the copy started at 30 s sees the flag set and ends without sending anything.
		if( AppInitialize.isLoadSuccess == false)
		{
			SingletoneMonobehaviour<AppInitialize>.Instance.loadInformation();
			yield return new WaitForSeconds(10f);
			StartCoroutine(loadInitailizeElement());
		}

	} 

	void onFinishAppInitailizeElement()
	{
		// With bundles enabled, the bundle panel runs first and OnBundleComplete then moves on to
		// PATCH; otherwise the scene goes straight to PATCH.
		if(!BumperSettings.GetInstance().DisableBundles) {
			SetState(AWAKE_STATE.VERSION);
		} else {
			SetState(AWAKE_STATE.PATCH);
		}
	}

	void onNeedForceUpdate ()
	{
		// Without a "PopUp Layer" object, or when the prefab or its ConfirmPopUp component is
		// missing, this returns without showing anything and without calling any further step.
		GameObject popUpLayer = GameObject.Find("PopUp Layer");
		GameObject obj = null;
		GameObject prefab = null;

		if(popUpLayer == null)
		{
			return ;
		}
		
		// The path is relative to a Resources folder, and "as GameObject" yields null if the asset
		// is not a GameObject.
		prefab = Resources.Load("Prefabs\\prefab_ui_dlg_confirm", typeof(GameObject)) as GameObject;
		if(prefab == null)
		{
			return ;
		}
		obj = Instantiate(prefab) as GameObject;
		// Parents the new popup under the popup layer so it draws there.
		Util.LinkTransform(popUpLayer.transform, obj.transform);
		
		if(obj == null)
		{
			return ;
		}
		
		confirmPopUp = obj.GetComponent<ConfirmPopUp>();
		if(confirmPopUp == null)
		{
			return ;
		}

		// The handler ignores popupid and obj, so any callback it receives opens the update URL
		// and ends the process.
		confirmPopUp.Open (
			ModalWindow.MODAL_TYPE.NKM_CONFIRM,
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (noticeTitle),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (needForceUpdate),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (yes),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (no),
			onClickConfirm_ForceUdpate);
	}
	
	void onNeedUpdate ()
	{
		GameObject popUpLayer = GameObject.Find("PopUp Layer");
		GameObject obj = null;
		GameObject prefab = null;
		
		if(popUpLayer == null)
		{
			return ;
		}
		
		// Same steps as the forced case, but with the yes/no prefab, so the player can decline.
		prefab = Resources.Load("Prefabs\\prefab_ui_dlg_yes_no", typeof(GameObject)) as GameObject;
		if(prefab == null)
		{
			return ;
		}
		obj = Instantiate(prefab) as GameObject;
		
		Util.LinkTransform(popUpLayer.transform, obj.transform);
		
		if(obj == null)
		{
			return ;
		}
		
		yesornoPopUp = obj.GetComponent<YesNoPopUp>();
		if(yesornoPopUp == null)
		{
			return ;
		}

		// The handler unboxes obj as a bool to tell yes from no.
		yesornoPopUp.Open (
			ModalWindow.MODAL_TYPE.NKM_CONFIRM,
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (noticeTitle),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (needUpdate),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (yes),
			Singletone<TemporaryLocalizeStrings>.Instance.GetString (no),
			onClickConfirm_Update);
	}

	void onClickConfirm_ForceUdpate(int popupid, object obj)
	{
		// The URL is opened before the popup closes and the process is killed, so the update page
		// is launched before the app ends.
		UpdateApp();
		confirmPopUp.Close();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}

	void onClickConfirm_Update(int popupid, object obj)
	{
		// obj must be a boxed bool. A null throws NullReferenceException and any other type throws
		// InvalidCastException.
		bool value = (bool)obj;
		if(value)
		{
			UpdateApp();
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
		else
		{
			// "No" carries on as if initialisation had finished: Util.Invoke is given the success
			// handler, which opens the bundle or loading panel.
			Util.Invoke(onFinishAppInitailizeElement);
		}

		// Only reached on "no", because the yes branch kills the process first.
		yesornoPopUp.Close();
	}

	void UpdateApp()
	{
		JJDebug.Log("App Update" + SingletoneMonobehaviour<AppInitialize>.Instance.gameClientUrl );
		// Opens the client URL from AppInitialize, the same value logged just above.
		Application.OpenURL(SingletoneMonobehaviour<AppInitialize>.Instance.gameClientUrl); 
	}
	
	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : ui 창 열기
	 */
	public void OpenDialogRetry(System.Action iCallBack) {
		// 중복 오픈 방지
		if(_exception_retry.gameObject.activeSelf)
		{
			return;
		}
		// The dialog's active flag is the only open marker. A call made while it is open is
		// dropped, and its callback is never registered.
		_exception_retry.Open(KEY_RETRY_TITLE, KEY_RETRY_MESSAGE, iCallBack);
	}
	/** ========== ========== ========== ========== ========== ========== ========== ==========
	 *	설명 : ui 창 닫기
	 */
	public void CloseDialogRetry() {
		if(!_exception_retry.gameObject.activeSelf)
		{
			return;
		}
		// Closing only deactivates the dialog object and does not invoke the callback; calling
		// this while it is already closed does nothing.
		_exception_retry.gameObject.SetActive(false);
	}
}
