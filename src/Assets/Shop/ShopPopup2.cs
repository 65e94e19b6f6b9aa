using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirm-only popup. The callback gets null, and the back button also confirms.
/// </summary>
public class POPUP_2 : BaseTextPopUpFrame
{
	public void OnClickConfirmButton()
	{
		Util.Invoke(_onSelectEvent, PopupId, null);
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
	}
	void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}

	void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
