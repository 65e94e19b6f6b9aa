/*
 * Agreement popup that shows terms in a web view; param holds a flag, a URL and a referer. With
 * the flag set, both Yes and No show, Yes stays hidden and ignored until the toggle is on, and the
 * web view leaves more room at the bottom. With the flag clear, only a centred Yes button shows.
 * Yes reports true and No or the back button reports false to the select callback, and both
 * destroy the web view first.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class Popup_Agree : YesNoPopUp
{
    [SerializeField] private GameObject Pnl_Japen;
    [SerializeField] private Toggle Japen_toggle;
    [SerializeField] private GameObject YesButton;
    [SerializeField] private GameObject NoButton;

    /// <summary>
    /// Set from param[0] in Open; read by Open, OnClickYesButton and Update.
    /// </summary>
    private bool Check_View;

    private WebViewObject webViewObject;

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickNoButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickNoButton;
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        Check_View = (bool)param[0];

        Pnl_Japen.SetActive(true);

        string url = param[1] as string;
        String referer = (String)param[2];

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

        int left = (int)(60f * (Screen.width / referenceResolution.x));
        int right = (int)(60f * (Screen.width / referenceResolution.x));
        int top = (int)(200f * (Screen.height / referenceResolution.y));
        // The bottom margin is 390 design pixels when the toggle is required and 280 otherwise,
        // scaled by screen to reference height. For example, a reference height of 1334 and a
        // screen height of 2668 give 780 or 560.
        int bottom = 0;

        if (Check_View)
        {
            bottom = (int)(390f * (Screen.height / referenceResolution.y));
        }
        else
        {
            bottom = (int)(280f * (Screen.height / referenceResolution.y));
        }

        webViewObject.SetMargins(left, top, right, bottom);

        if (String.IsNullOrEmpty(referer))
        {
            webViewObject.LoadURL(url);
        }
        else
        {
            webViewObject.LoadURL(url, referer);
        }

        webViewObject.SetVisibility(true);

        // Without the toggle, the Yes button is moved to x = 0 and No and the toggle are hidden,
        // leaving a single button.
        if (!Check_View)
        {
            YesButton.SetActive(true);
            Vector3 Pos = YesButton.transform.localPosition;
            Pos.x = 0;
            YesButton.transform.localPosition = Pos;
            NoButton.SetActive(false);
            Japen_toggle.gameObject.SetActive(false);
        }
    }

    public override void OnClickYesButton()
    {
        // Returns without effect while the toggle is required but off.
        if(Check_View && !Japen_toggle.isOn)
        {
            return;
        }
        Destroy(webViewObject);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        Util.Invoke(_onSelectEvent, PopupId, true);
    }

    public override void OnClickNoButton()
    {
        Destroy(webViewObject);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        Util.Invoke(_onSelectEvent, PopupId, false);
    }

    // Update is called once per frame
    void Update ()
    {
	    // Each frame, the Yes button's visibility follows the toggle whenever the toggle is
	    // required.
	    if(Check_View && YesButton != null)
        {
            YesButton.SetActive(Japen_toggle.isOn);
        }
	}
}
