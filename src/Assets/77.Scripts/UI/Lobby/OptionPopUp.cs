/*
 * Options popup for background music and sound effects, each with an on/off button pair and a
 * volume slider. The handlers write straight into UserDataManager.GameConfigData, but only
 * OnClickConfirm saves it. That method is also bound to the back button, and after saving it
 * closes this popup and opens the main menu popup. Start pushes the stored values back through the
 * same handlers and into the sliders so the controls match the saved config. Account registration
 * and inquiry open web views.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPopUp : BasePopUpFrame
{
    [SerializeField]
    private Transform BGMOnButton;

    [SerializeField]
    private Transform BGMOffButton;

    [SerializeField]
    private Transform SEOnButton;

    [SerializeField]
    private Transform SEOffButton;

    public void OnClickBgmOnOff(bool isOn)
    {
        JJDebug.Log("BGM : " + isOn);
        // Music is applied at once through SoundManager, while the effects toggle below only
        // stores its flag.
        UserDataManager.GameConfigData.IsOnBgm = isOn;

        // BGM Control
        if (isOn == true)
        {
            SingletoneMonobehaviour<SoundManager>.Instance.PlayBGM();
        }
        else
        {
            SingletoneMonobehaviour<SoundManager>.Instance.StopBgm();
        }

        ChangeBGMButtonState(isOn);
    }

    public void OnClickSfxOnOff(bool isOn)
    {
        JJDebug.Log("SFX : " + isOn);
        UserDataManager.GameConfigData.IsOnSound = isOn;

        ChangeSEButtonState(isOn);
    }

    void ChangeBGMButtonState(bool bIsOn)
    {
        Button onButton = BGMOnButton.GetComponentInChildren<Button>();
        Button offButton = BGMOffButton.GetComponentInChildren<Button>();

        // The button for the current state is disabled: with music on, the on button is inactive
        // and only off can be pressed.
        onButton.interactable = !bIsOn;
        offButton.interactable = bIsOn;
    }

    void ChangeSEButtonState(bool bIsOn)
    {
        Button onButton = SEOnButton.GetComponentInChildren<Button>();
        Button offButton = SEOffButton.GetComponentInChildren<Button>();

        onButton.interactable = !bIsOn;
        offButton.interactable = bIsOn;
    }

    public void OnValueChanged_BGMVolume(float fVolume)
    {
        UserDataManager.GameConfigData.BgmVolume = fVolume;
        // Music volume is both stored and applied, while the effects volume handler below only
        // stores its value.
        SingletoneMonobehaviour<SoundManager>.Instance.ChangeBgmVolume(fVolume);
    }

    public void OnValueChanged_SEVolume(float fVolume)
    {
        UserDataManager.GameConfigData.SoundVolume = fVolume;
    }

    // SE 사운드 추가
    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
        base.Open(popupId, onselectEvent);
    }

    public void OnClickInquirers()
    {
        JJDebug.Log("Inquirers");
    }
    
    public void OnClickLogInOut()
    {
        JJDebug.Log("Log out");
    }
    
    public void OnClickConfirm()
    {
        UserDataManager.GameConfigData.Save();
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dig_mainmenu");
    }

    public void OnClickInquiry()
    {
        string url = AppInitialize.Instance.regist_url;
        url = "https://support.publisher.example/main.php?la=0&id=13621";
        // The post data carries the native tag name plus an MD5 hash of a fixed prefix joined to
        // that same tag name.
        string postData = string.Format("tagname={0}&k={1}", UserDataManager.nativetagname.Value, Util.GetMd5Hash(string.Format("{0}{1}", "YOUR_PARAM_PASSWORD", UserDataManager.nativetagname.Value)));

        Util.Open_WebView(url, postData, LOCALE_INDEX.web_registacount, null);
    }

    void Inquiry_CallBack(System.Object[] obj)
    {
        return;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickConfirm;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickConfirm;
    }
    // Use this for initialization
    void Start ()
    {
        // Calling the click handlers reapplies the saved flags, which also starts or stops the
        // music to match.
        OnClickBgmOnOff(UserDataManager.GameConfigData.IsOnBgm);
        OnClickSfxOnOff(UserDataManager.GameConfigData.IsOnSound);

        // The child objects named BgmVolume and SeVolume are looked up by name, and each holds the
        // slider seeded from the config.
        Transform BgmVolue = gameObject.transform.FindChild("BgmVolume");
        Slider BgmSlider = BgmVolue.GetComponentInChildren<Slider>();
        BgmSlider.value = UserDataManager.GameConfigData.BgmVolume;

        BgmVolue = gameObject.transform.FindChild("SeVolume");
        BgmSlider = BgmVolue.GetComponentInChildren<Slider>();
        BgmSlider.value = UserDataManager.GameConfigData.SoundVolume;
    }

    public void Regist_Acount()
    {
        string url = AppInitialize.Instance.regist_url;
        // The registration address from AppInitialize is a format string filled with the game id,
        // the user's UUID and 2.
        url = string.Format(url, GameDefaultProperty.GAME_ID, UserDataManager.UUID, 2);
        Util.Open_WebView(url, Regist_Acount_CallBack);
    }

    /// <summary>
    /// Closes the web view popup by the id it reports.
    /// </summary>
    private void Regist_Acount_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }

    // Update is called once per frame
    void Update ()
    {
        
	}
}
