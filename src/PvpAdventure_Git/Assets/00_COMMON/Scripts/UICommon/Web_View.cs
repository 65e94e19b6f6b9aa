/*
 * Opens a fixed page in the WebView each time the frame is enabled. The close button closes it
 * through UIManager, and disabling removes the back-button handler.
 */
using UnityEngine;
using MovieClass;
using UnityEngine.UI;

public class Web_View : BaseUIFrame {
	public WebView web_view;

	public void OnClickCloseButton()
	{
		SingletoneMonobehaviour<UIManager>.Instance.CloseUi(this);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		web_view.Open_WebView("http://www.naver.com");
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}
}
