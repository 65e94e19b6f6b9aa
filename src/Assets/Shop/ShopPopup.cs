/*
 * Yes/no popup that passes the choice as a bool to the select callback and then closes itself; the
 * device back button counts as No while the popup is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class POPUP_1 : BaseTextPopUpFrame
{
	public void OnClickYesButton()
	{
		// The callback runs before the popup is closed.
		Util.Invoke(_onSelectEvent, PopupId, true);
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
	}

	public void OnClickNoButton()
	{
		Util.Invoke(_onSelectEvent, PopupId, false);
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
	}
	void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickNoButton;
	}

	void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickNoButton;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
