/*
 * Window whose gacha button opens a POPUP_1 yes/no prompt. Once that prompt is answered, a POPUP_2
 * confirm popup shows a message for the choice. OnSelectYesNo receives the answer as a boxed bool,
 * and the confirm popup's callback does nothing. The close button and the device back button both
 * close the window by its resource path.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_3 : BaseUIFrame 
{
	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void OnClickGachaButton()
	{
		// The prompt text is entry 24 of the dial locale table, and the title is empty.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("UIs/POPUP_1.prefab",
			string.Empty, Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale,24),
			OnSelectYesNo);
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	private void OnSelectYesNo(int popUpId, object yesNo)
	{
		JJDebug.Log("Gacha : " + (bool)yesNo);
		// true shows "Get GACHA !!!" and false shows "Cancel GACHA."; the cast needs the popup to
		// pass a bool, as POPUP_1 does.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("UIs/POPUP_2.prefab", string.Empty,
			(bool)yesNo == true ? string.Format("Get GACHA !!!") : string.Format("Cancel GACHA."), OnSelectConfirm);
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	private void OnSelectConfirm(int popUpId, object obj)
	{

	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<UIManager>.Instance.CloseUi("UIs/UI_3");
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	protected override void OnEnable()
	{
		base.OnEnable();
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
