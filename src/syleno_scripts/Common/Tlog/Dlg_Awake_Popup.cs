/*
 * An error popup that activates its own GameObject and fills a title Text and a message Text. The
 * text comes from TemporaryLocalizeStrings, looked up by key. InitMessage fills the key arrays,
 * indexed by AWAKE_EXCEPTION_KIND, that Open(int) reads, so it must run before that overload.
 * Confirm quits the game through Util.QuitGame. Retry hides the popup and then invokes the
 * callback set by the string-key Open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class Dlg_Awake_Popup : MonoBehaviour
{
    /// <summary>
    /// Both arrays hold one slot for each kind below MAX, five in all. The slots stay null until
    /// InitMessage fills them.
    /// </summary>
    string[] titles = new string[5];
    string[] messages = new string[5];
    protected Action        _onPressedEvent;
    public enum AWAKE_EXCEPTION_KIND
    {
        NET_ERROR = 0,
        NET_CHECK,
        INSTALL_VOLUME,
        GOOGLE_ACCOUNT_CHECK,
        PERMISSION_INACCESSIBLE,
        MAX,
    };

    public void InitMessage()
    {
        titles[(int)AWAKE_EXCEPTION_KIND.NET_ERROR] = "AWAKE_SCENE_NET_ERROR_TITLE";
        titles[(int)AWAKE_EXCEPTION_KIND.NET_CHECK] = "AWAKE_SCENE_NET_CHECK_TITLE";
        titles[(int)AWAKE_EXCEPTION_KIND.INSTALL_VOLUME] = "AWAKE_SCENE_INSTALL_VOLUME_TITLE";
        titles[(int)AWAKE_EXCEPTION_KIND.GOOGLE_ACCOUNT_CHECK] = "AWAKE_SCENE_GOOGLE_ACCOUNT_CHECK_TITLE";
        titles[(int)AWAKE_EXCEPTION_KIND.PERMISSION_INACCESSIBLE] = "AWAKE_SCENE_PERMISSION_INACCESSIBLE_TITLE";

        messages[(int)AWAKE_EXCEPTION_KIND.NET_ERROR] = "AWAKE_SCENE_NET_ERROR_TEXT";
        messages[(int)AWAKE_EXCEPTION_KIND.NET_CHECK] = "AWAKE_SCENE_NET_CHECK_TEXT";
        messages[(int)AWAKE_EXCEPTION_KIND.INSTALL_VOLUME] = "AWAKE_SCENE_INSTALL_VOLUME_TEXT";
        messages[(int)AWAKE_EXCEPTION_KIND.GOOGLE_ACCOUNT_CHECK] = "AWAKE_SCENE_GOOGLE_ACCOUNT_CHECK_TEXT";
        messages[(int)AWAKE_EXCEPTION_KIND.PERMISSION_INACCESSIBLE] = "AWAKE_SCENE_PERMISSION_INACCESSIBLE_TEXT";
    }

    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _message;

    public void OnClickConfirmButton()
    {
        Util.QuitGame();
    }

    /// <summary>
    /// The popup is hidden before the callback runs, so a callback that reopens the popup leaves it
    /// visible.
    /// </summary>
    public void OnClickRetryButton()
    {
        this.gameObject.SetActive(false);
        if (_onPressedEvent != null)
            _onPressedEvent();
    }

    /// <summary>
    /// errorcode indexes the arrays directly, so it must be 0 to 4, from NET_ERROR to
    /// PERMISSION_INACCESSIBLE. Other values throw IndexOutOfRangeException. This overload leaves
    /// _onPressedEvent as it was, so a callback from an earlier string-key Open still fires on
    /// retry.
    /// </summary>
    public void Open(int errorcode)
    {
        TemporaryLocalizeStrings localizeInstance = Singletone<TemporaryLocalizeStrings>.Instance;
        this.gameObject.SetActive(true);

        this._title.text = localizeInstance.GetString(titles[errorcode]);
        this._message.text = localizeInstance.GetString(messages[errorcode]);
    }

    public void Open(string iTitleKey, string iMessageKey, Action iCallBack = null)
    {
        TemporaryLocalizeStrings localizeInstance = Singletone<TemporaryLocalizeStrings>.Instance;
        this.gameObject.SetActive(true);

        this._title.text = localizeInstance.GetString(iTitleKey);
        this._message.text = localizeInstance.GetString(iMessageKey);
        // Passing no callback stores null, which clears any earlier one; Retry then only hides the
        // popup.
        _onPressedEvent = iCallBack;
    }

    /// <summary>
    /// Puts insertname, unlocalized, into both the title and the message; errorcode is not used.
    /// </summary>
    public void Open(int errorcode, string insertname)
    {
        this.gameObject.SetActive(true);
        this._title.text = insertname;
        this._message.text = insertname;
    }
}
