/*
 * Popup that hosts a native web view. Open reads a URL, a referer and an optional token from
 * param, and shows the Support object when a token is present and News otherwise. It then creates
 * a WebViewObject under the popup, sizes its margins from the popup canvas scale and loads the
 * page. Confirm, the back button and OnDestroy hide and destroy the web view, and confirm then
 * closes the popup or forwards PopupId to the select callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Main_Webview : BaseTextPopUpFrame
{
    [SerializeField] private RectTransform WebView_Panel;
    [SerializeField] GameObject News;
    [SerializeField] GameObject Support;

    private WebViewObject webViewObject;


    public void OnClickConfirmButton()
    {
        if (webViewObject != null)
        {
            webViewObject.SetVisibility(false);
        }

        Destroy(webViewObject);

        // Without a select callback the popup closes itself; with one, the callback decides what
        // happens.
        if (_onSelectEvent == null)
        {
            SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
        }
        else
        {
            Util.Invoke(_onSelectEvent, PopupId);
        }
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        String url = param[0].ToString();
        String referer = (String)param[1];
        // A null param[2] becomes an empty token, which selects the News layout.
        String token = (String)(param[2] == null ? string.Empty : param[2]);
        
        if(!String.IsNullOrEmpty(token))
        {
            News.SetActive(false);
            Support.SetActive(true);
        }
        else
        {
            News.SetActive(true);
            Support.SetActive(false);
        }

        webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();

        webViewObject.gameObject.name = "webview";

        Util.LinkTransform(this.transform, webViewObject.transform);

        webViewObject.Init((msg) =>
        {
            Debug.Log(string.Format("Webview : {0}", msg));
            return;
        });

        CanvasScaler canvas = SingletoneMonobehaviour<UIManager>.Instance.PopUpLayer.GetComponent<CanvasScaler>();

        Vector2 referenceResolution = canvas.referenceResolution;

        // Margins are design pixels scaled by the ratio of screen size to reference size and
        // truncated. For example, a reference width of 750 and a screen width of 1500 make left
        // and right 200. Top scales 164 and bottom scales 232 by height.
        int left = (int)(100f * (Screen.width / referenceResolution.x));
        int right = (int)(100f * (Screen.width / referenceResolution.x));
        int top = (int)(164f * (Screen.height / referenceResolution.y));
        int bottom = (int)(232f * (Screen.height / referenceResolution.y));

        webViewObject.SetMargins(left, top, right, bottom);

        // A null or empty referer loads the URL through the one-argument overload.
        if (String.IsNullOrEmpty(referer))
        {
            webViewObject.LoadURL(url);
        }
        else
        {
            webViewObject.LoadURL(url, referer);
        }

        webViewObject.SetVisibility(true);
    }


    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }


    private void OnDestroy ()
    {
        if (webViewObject != null)
        {
            webViewObject.SetVisibility(false);
            Destroy(webViewObject);
        }
	}
}
