/*
 * Drives the tutorial overlay, which can show character dialogue with a portrait and name,
 * full-screen narration with an optional background, system message boxes, and a highlight marker
 * placed over a UI object found by its hierarchy path. Each display method passes a combination of
 * endFlagVisible bits to UpdateVisible, which switches each child part on or off. The method also
 * records the mode in mCurrentVisible, so repeated calls in the same mode only swap text and
 * images. Awake must run Initialize before any Set method, because Initialize fetches the two text
 * controllers and hooks their completion events. Typing state lives on TutorialManager's
 * InstanceController: the Set methods raise it, and OnCompleateTyping clears it while showing the
 * down marker.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TutorialView : MonoBehaviour
{
    #region Custom Property

    /// <summary>
    /// Display names are looked up once, when the component is constructed, and are indexed by
    /// character id minus one. Ids 1 and 2 share one name key but have separate left and right
    /// portraits in mCharacterImagePaths.
    /// </summary>
    private string[] mCharacterNames = new string[] {
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Bomb_Bro"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Bomb_Bro"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Fab_Flan"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Lamiana"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Casanova_Coeurl"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Grim_Gargoyle"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Holy_Manticore"),
        Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, "lb_Evil_Lord_Vexxos")
    };

    /// <summary>
    /// Runs parallel to mCharacterNames, so the same id-minus-one index picks both a character's
    /// name and its image; id 3, for example, reads entry 2 of both arrays.
    /// </summary>
    private string[] mCharacterImagePaths = new string[] {
        "Image/Ui/ETC/HappyBom_left.png",
        "Image/Ui/ETC/HappyBom_Right.png",
        "Image/Monster/Monster/monster_263.png",
        "Image/Monster/Monster/monster_265.png",
        "Image/Monster/Monster/monster_267.png",
        "Image/Monster/Monster/monster_269.png",
        "Image/Monster/Monster/monster_14.png",
        string.Empty,
    };
    #endregion

    #region Game Object Reference
    /// <summary>
    /// These are scene references assigned in the Inspector; the Visible setters below null-check
    /// each one before toggling it.
    /// </summary>
    public GameObject Portrait;
    public GameObject Name;
    public GameObject TalkTextWindow;
    public GameObject Narration;
    public GameObject SystemMessage;
    public GameObject DownPoint;
    public GameObject HighLight;
    public GameObject Skip;
    public Image BG;
    public Image NarrationBG;
    public Image ImagePortrait;
    public Image ImagePortrait_Eff;
    public Text NameText;

    public Button SkipButton;
    /// <summary>
    /// Serialized but private, so other code can reach it only through GetFade.
    /// </summary>
    [SerializeField]
    private ImageFade Fade;
    #endregion

    #region Text Controller Reference
    /// <summary>
    /// Resolved from the children in Initialize; both controllers raise the completion event that
    /// ends typing.
    /// </summary>
    private TutorialDescriptionComponent mCharacterMessage;
    private NarrationTextController mNarrationText;
    #endregion

    /// <summary>
    /// The current tutorial record: its ui field holds the '+'-separated highlight path, and its
    /// locale_id and character_id feed the UpdateTutorial methods.
    /// </summary>
    private static_tutorial_master_item Element;
    /// <summary>
    /// Holds Element.ui split on '+', or null when there is nothing to highlight.
    /// </summary>
    private string[] HighLightHierarchyPath;

    /// <summary>
    /// Result of the last path walk; it stays set between searches and is reset to null only at the
    /// start of each FindHighLightObject.
    /// </summary>
    private Transform HighLightObject;

    /// <summary>
    /// Number of seconds the touch coroutines keep searching for the highlight target before they
    /// give up.
    /// </summary>
    private const float FIND_WAIT_TIME = 3.0f;

    /// <summary>
    /// Character ids are 1-based, so id 1 returns entry 0; an id of 0 or above 8 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string GetChacterName(int iIndex)
    {
        return mCharacterNames[iIndex - 1];
    }
    public TutorialDescriptionComponent GetDescription()
    {
        return mCharacterMessage;
    }
    public NarrationTextController GetNarration()
    {
        return mNarrationText;
    }
    public TutorialVisible GetCurrentVisible()
    {
        return mCurrentVisible;
    }
    /// <summary>
    /// Activates the fade object and zeroes its alpha before returning it, so the caller always
    /// starts from fully transparent, whatever colour a previous fade left behind.
    /// </summary>
    public ImageFade GetFade()
    {
        Fade.gameObject.SetActive(true);
        Color aTempColor = Fade.GetColor();

        aTempColor.a = 0.0f;
        Fade.SetColor(aTempColor);

        return Fade;
    }

    #region Unity Event

	void Awake ()
	{
        Initialize();
	}

    #endregion

    #region User Method

    /// <summary>
    /// TalkTextWindow and Narration must each contain the matching controller among their children;
    /// if one is missing, the field stays null and its subscription line throws.
    /// </summary>
    void Initialize()
    {
        mCharacterMessage = TalkTextWindow.GetComponentInChildren<TutorialDescriptionComponent>();
        mNarrationText = Narration.GetComponentInChildren<NarrationTextController>();

        // Both controllers report completion to the same handler, which shows DownPoint and clears
        // IsTyping.
        mCharacterMessage.OnCompleteControll += OnCompleateTyping;
        mNarrationText.OnCompleteTyping += OnCompleateTyping;

        Skip.SetActive(true);
    }

    private TutorialVisible mCurrentVisible;

    /// <summary>
    /// An empty ui field or the literal "0" means there is no highlight target, so the path is left
    /// null and FindHighLightObject returns at once.
    /// </summary>
    private void ParseHighLightHierarchyPath()
    {
        if (Element == null || string.IsNullOrEmpty(Element.ui) || "0" == Element.ui)
        {
            HighLightHierarchyPath = null;
            return;
        }

        HighLightHierarchyPath = Element.ui.Split('+');
    }
    /// <summary>
    /// Walks the path one segment at a time. The first segment is looked up scene-wide with
    /// GameObject.Find, which finds only active objects. A plain later segment names a direct
    /// child, and a segment starting with '^' gives a child index. For UI_BTN_ZONELIST this finds
    /// UI Layer, descends by name to Content, then takes Content's child 0.
    /// </summary>
    private void FindHighLightObject()
    {
        HighLightObject = null;

        if (HighLightHierarchyPath == null)
            return;

        for (int i = 0; i < HighLightHierarchyPath.Length; i++)
        {
            string aHierarchy = HighLightHierarchyPath[i];

            if (HighLightObject == null && i == 0)
            {
                GameObject aFindObject = GameObject.Find(aHierarchy);
                if (null == aFindObject)
                    break;

                HighLightObject = aFindObject.transform;
            }
            else
            {
                // If a name lookup in an earlier step returned null, the walk ends here and the
                // result stays null.
                if (HighLightObject == null && i != 0)
                    break;

                // Segments must be non-empty, because Substring(0, 1) throws on an empty string
                // such as the one between two adjacent '+' signs.
                if (aHierarchy.Substring(0, 1) != "^")
                {
                    HighLightObject = HighLightObject.FindChild(aHierarchy);
                }
                else if (aHierarchy.Substring(0, 1) == "^")
                {
                    // The number after '^' must parse as an integer below childCount; a parent
                    // with no children ends the walk with null.
                    if (HighLightObject.childCount != 0)
                        HighLightObject = HighLightObject.GetChild(int.Parse(aHierarchy.Substring(1)));
                    else
                    {
                        HighLightObject = null;
                        break;
                    }
                }
            }
        }
    }
    private void LateUpdate()
    {
    }

    /// <summary>
    /// Reads the line from tutorial_dial_locale and the speaker by 1-based id. The panel layout is
    /// rebuilt only when switching into CharacterMessage mode; otherwise only the portrait, name
    /// and text change.
    /// </summary>
    public void SetCharacterMessage(int iLocaleId, int iCharacterId)
    {
        if (mCurrentVisible != TutorialVisible.CharacterMessage)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.PORTRAIT | endFlagVisible.NAME | endFlagVisible.DESC | endFlagVisible.SKIP);
            mCurrentVisible = TutorialVisible.CharacterMessage;
        }

        string aCharacterImagePath = mCharacterImagePaths[iCharacterId - 1];
        string aCharacterName = mCharacterNames[iCharacterId - 1];
        string aCharacterDescription = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, iLocaleId);

        ImagePortrait.sprite = Util.LoadTextureToSprite(aCharacterImagePath);
        // The effect image copies the portrait sprite, so both layers show the same character.
        ImagePortrait_Eff.sprite = ImagePortrait.sprite;
        NameText.text = aCharacterName;
        
        mCharacterMessage.SetDescription(aCharacterDescription);
        // Stays true until a text controller reports completion through OnCompleateTyping.
        IsTyping = true;
    }

    /// <summary>
    /// Works like the locale overload but takes ready-made text; a character id of 0 means there is
    /// no speaker, which hides the portrait and name.
    /// </summary>
    public void SetCharacterMessage(string iText, int iCharacterId)
    {
        if (mCurrentVisible != TutorialVisible.CharacterMessage)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.PORTRAIT | endFlagVisible.NAME | endFlagVisible.DESC | endFlagVisible.SKIP);
            mCurrentVisible = TutorialVisible.CharacterMessage;
        }

        if (iCharacterId != 0)
        {
            string aCharacterImagePath = mCharacterImagePaths[iCharacterId - 1];
            string aCharacterName = mCharacterNames[iCharacterId - 1];

            ImagePortrait.sprite = Util.LoadTextureToSprite(aCharacterImagePath);
            ImagePortrait_Eff.sprite = ImagePortrait.sprite;
            NameText.text = aCharacterName;
        }
        else
        {
            // After the mode becomes CharacterNone, the next call fails the mode check and re-runs
            // the full character layout first; this branch then hides the speaker again if the id
            // is still 0.
            UpdateVisible(endFlagVisible.BG | endFlagVisible.DESC | endFlagVisible.SKIP);
            mCurrentVisible = TutorialVisible.CharacterNone;
        }

        string aCharacterDescription = iText;

        mCharacterMessage.SetDescription(aCharacterDescription);
        IsTyping = true;
    }

    /// <summary>
    /// Builds the speaker from Element instead of the built-in arrays. A character_id of 0 falls
    /// back to 1, the portrait comes from the ball table's resource_name placed into the monster
    /// image path format, and the name comes from ball_name_locale. The method always resets
    /// visibility and leaves mCurrentVisible unchanged.
    /// </summary>
    private void UpdateTutorial_CharacterMessage()
    {
        UpdateVisible(endFlagVisible.BG | endFlagVisible.PORTRAIT | endFlagVisible.NAME | endFlagVisible.DESC | endFlagVisible.SKIP);

        int aCharacterId = Element.character_id != 0 ? Element.character_id : 1;

        static_ball_item aCharacterData = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(aCharacterId);

        ImagePortrait.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), aCharacterData.resource_name));
        ImagePortrait_Eff.sprite = ImagePortrait.sprite;
        NameText.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, aCharacterId);

        mCharacterMessage.SetDescription(Element.locale_id);
        IsTyping = true;
    }

    public void SetNarration(int iLocaleId)
    {
        SetNarration(iLocaleId, null);
    }
    /// <summary>
    /// Shows narration text from tutorial_dial_locale. iBGName names a png under Image/Ui/ETC, so
    /// "Sea" loads "Image/Ui/ETC/Sea.png".
    /// </summary>
    public void SetNarration(int iLocaleId, string iBGName)
    {
        if (mCurrentVisible != TutorialVisible.Narration)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP | endFlagVisible.NARRATION);
            mCurrentVisible = TutorialVisible.Narration;
        }

        string aNarrationId = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, iLocaleId);

        mNarrationText.SetDescription(aNarrationId);
        IsTyping = true;

        // The early return keeps a background that loaded. A null or empty name, or a file that
        // fails to load, falls through and clears the sprite.
        if (!string.IsNullOrEmpty(iBGName))
        {
            Sprite sudo = Util.LoadTextureToSprite("Image/Ui/ETC/" + iBGName + ".png");

            if (sudo != null)
            {
                NarrationBG.sprite = sudo;
                return;
            }
        }

        NarrationBG.sprite = null;
    }
    /// <summary>
    /// Text overload of the narration above, with the same background rules.
    /// </summary>
    public void SetNarration(string iText, string iBGName)
    {
        if (mCurrentVisible != TutorialVisible.Narration)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP | endFlagVisible.NARRATION);
            mCurrentVisible = TutorialVisible.Narration;
        }

        mNarrationText.SetDescription(iText);
        IsTyping = true;

        if (!string.IsNullOrEmpty(iBGName))
        {
            Sprite sudo = Util.LoadTextureToSprite("Image/Ui/ETC/" + iBGName + ".png");

            if (sudo != null)
            {
                NarrationBG.sprite = sudo;
                return;
            }
        }

        NarrationBG.sprite = null;
    }

    public void SetNarrationInvisibleSkip(int iLocaleId)
    {
        SetNarrationInvisibleSkip(iLocaleId, null);
    }
    /// <summary>
    /// Differs from SetNarration only by leaving SKIP out of the flags and using its own mode, so
    /// switching between the two always re-runs UpdateVisible.
    /// </summary>
    public void SetNarrationInvisibleSkip(int iLocaleId, string iBGName)
    {
        if (mCurrentVisible != TutorialVisible.NarrationInvisibleSkip)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.NARRATION);
            mCurrentVisible = TutorialVisible.NarrationInvisibleSkip;
        }

        string aNarrationId = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, iLocaleId);

        mNarrationText.SetDescription(aNarrationId);
        IsTyping = true;

        if (!string.IsNullOrEmpty(iBGName))
        {
            Sprite sudo = Util.LoadTextureToSprite("Image/Ui/ETC/" + iBGName + ".png");

            if (sudo != null)
            {
                NarrationBG.sprite = sudo;
                return;
            }
        }

        NarrationBG.sprite = null;
    }
    /// <summary>
    /// Text overload with the same background handling as the one above.
    /// </summary>
    public void SetNarrationInvisibleSkip(string iText, string iBGName)
    {
        if (mCurrentVisible != TutorialVisible.NarrationInvisibleSkip)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.NARRATION);
            mCurrentVisible = TutorialVisible.NarrationInvisibleSkip;
        }

        mNarrationText.SetDescription(iText);
        IsTyping = true;

        if (!string.IsNullOrEmpty(iBGName))
        {
            Sprite sudo = Util.LoadTextureToSprite("Image/Ui/ETC/" + iBGName + ".png");

            if (sudo != null)
            {
                NarrationBG.sprite = sudo;
                return;
            }
        }

        NarrationBG.sprite = null;
    }

    /// <summary>
    /// Shows Element's locale_id text in the dialogue window without a portrait or name, and leaves
    /// mCurrentVisible unchanged.
    /// </summary>
    private void UpdateTutorial_SystemMessage()
    {
        UpdateVisible(endFlagVisible.BG | endFlagVisible.DESC | endFlagVisible.SKIP);

        mCharacterMessage.SetDescription(Element.locale_id);
        IsTyping = true;
    }

    /// <summary>
    /// Uses the separate system message box rather than the dialogue window, and leaves IsTyping
    /// untouched because that box raises no completion event.
    /// </summary>
    public void SetSystemMessage(int iLocaleId)
    {
        if (mCurrentVisible != TutorialVisible.SystemMessage)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SYSTEM | endFlagVisible.SKIP);
            mCurrentVisible = TutorialVisible.SystemMessage;
        }

        UI_SystemMessage aSystemMessage = SystemMessage.GetComponent<UI_SystemMessage>();
        string aMessage = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, iLocaleId);

        aSystemMessage.SetDescription(aMessage);
    }
    public void SetSystemMessage(string iDescription)
    {
        if (mCurrentVisible != TutorialVisible.SystemMessage)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SYSTEM | endFlagVisible.SKIP);
            mCurrentVisible = TutorialVisible.SystemMessage;
        }

        UI_SystemMessage aSystemMessage = SystemMessage.GetComponent<UI_SystemMessage>();
        aSystemMessage.SetDescription(iDescription);
    }

    /// <summary>
    /// Same as SetSystemMessage but without the SKIP flag, under its own mode value.
    /// </summary>
    public void SetSystemMessageInvisibleSkip(int iLocaleId)
    {
        if (mCurrentVisible != TutorialVisible.SystemMessageInvisivleSkip)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SYSTEM);
            mCurrentVisible = TutorialVisible.SystemMessageInvisivleSkip;
        }

        UI_SystemMessage aSystemMessage = SystemMessage.GetComponent<UI_SystemMessage>();
        string aMessage = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, iLocaleId);

        aSystemMessage.SetDescription(aMessage);
    }
    public void SetSystemMessageInvisibleSkip(string iDescription)
    {
        if (mCurrentVisible != TutorialVisible.SystemMessageInvisivleSkip)
        {
            UpdateVisible(endFlagVisible.BG | endFlagVisible.SYSTEM);
            mCurrentVisible = TutorialVisible.SystemMessageInvisivleSkip;
        }

        UI_SystemMessage aSystemMessage = SystemMessage.GetComponent<UI_SystemMessage>();
        aSystemMessage.SetDescription(iDescription);
    }

    /// <summary>
    /// Shows only the background, then rescans the hierarchy at the end of each frame until the
    /// target appears or FIND_WAIT_TIME seconds pass. On timeout it logs a warning and stops with
    /// the marker hidden. Once the target is found, the marker moves to the target's position
    /// offset by 3500 on x, and SELECT is switched on.
    /// </summary>
    private IEnumerator SetTouch()
    {
        // The deadline is fixed before the first frame wait, so the search gets about three
        // seconds of frames in total.
        float aFindTimeLimite = Time.time + FIND_WAIT_TIME;

        ParseHighLightHierarchyPath();
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP);

        // The walk runs only inside this loop, so if HighLightObject is still set from an earlier
        // search, no new search happens.
        while (HighLightObject == null)
        {
            yield return new WaitForEndOfFrame();

            if (aFindTimeLimite < Time.time)
            {
                JJDebug.LogWarning(string.Format("[Warning] Tutorial Don't Find HighLight Index : {0} Path : {1}", Element.tuto_id, Element.ui));
                yield break;
            }

            FindHighLightObject();
        }
        HighLight.transform.position = HighLightObject != null ? HighLightObject.position + new Vector3(3500.0f, 0.0f) : Vector3.zero;
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SELECT | endFlagVisible.SKIP);
    }
    /// <summary>
    /// Performs the same search and placement as SetTouch.
    /// </summary>
    private IEnumerator UpdateTutorial_Touch()
    {
        float aFindTimeLimite = Time.time + FIND_WAIT_TIME;

        ParseHighLightHierarchyPath();
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP);

        while (HighLightObject == null)
        {
            yield return new WaitForEndOfFrame();

            if (aFindTimeLimite < Time.time)
            {
                JJDebug.LogWarning(string.Format("[Warning] Tutorial Don't Find HighLight Index : {0} Path : {1}", Element.tuto_id, Element.ui));
                yield break;
            }

            FindHighLightObject();
        }
        HighLight.transform.position = HighLightObject != null ? HighLightObject.position + new Vector3(3500.0f, 0.0f) : Vector3.zero;
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SELECT | endFlagVisible.SKIP);
    }

    #endregion
    #region Controll Method

    /// <summary>
    /// One bit per overlay part, combined with |; for example, BG | DESC | SKIP is 0x01 | 0x08 |
    /// 0x80 = 0x89.
    /// </summary>
    [System.Flags]
    private enum endFlagVisible
    {
        NONE = 0,
        BG = 0x01,
        PORTRAIT = 0x02,
        NAME = 0x04,
        DESC = 0x08,
        SYSTEM = 0x10,
        DOWN = 0x20,
        SELECT = 0x40,
        SKIP = 0x80,
        NARRATION = 0x100
    }

    /// <summary>
    /// The current display mode; the Set methods compare against it to skip rebuilding visibility
    /// when the mode has not changed.
    /// </summary>
    public enum TutorialVisible
    {
        None = 0,

        Narration,
        NarrationInvisibleSkip,

        CharacterMessage,
        CharacterNone,

        SystemMessage,
        SystemMessageInvisivleSkip
    }

    /// <summary>
    /// Turns this object on, then sets each part on exactly when its bit is present, so any part
    /// not named is hidden. For example, BG | NARRATION (0x101) leaves only BG and NarrationBG on.
    /// </summary>
    private void UpdateVisible(endFlagVisible enFlagVisibleObject)
    {
        Visible_NONE = true;
        Visible_BG = 0 != ((int)endFlagVisible.BG & (int)enFlagVisibleObject);
        Visible_Portrait = 0 != ((int)endFlagVisible.PORTRAIT & (int)enFlagVisibleObject);
        Visible_Name = 0 != ((int)endFlagVisible.NAME & (int)enFlagVisibleObject);
        Visible_Desc = 0 != ((int)endFlagVisible.DESC & (int)enFlagVisibleObject);
        Visible_SystemMessage = 0 != ((int)endFlagVisible.SYSTEM & (int)enFlagVisibleObject);
        Visible_Down = 0 != ((int)endFlagVisible.DOWN & (int)enFlagVisibleObject);
        Visible_Select = 0 != ((int)endFlagVisible.SELECT & (int)enFlagVisibleObject);
        Visible_Skip = 0 != ((int)endFlagVisible.SKIP & (int)enFlagVisibleObject);
        Visible_Narration = 0 != ((int)endFlagVisible.NARRATION & (int)enFlagVisibleObject);
    }

    /// <summary>
    /// Hides every part but keeps this object active, and resets the mode so that the next Set call
    /// rebuilds its layout.
    /// </summary>
    public void SetVisibleNone()
    {
        UpdateVisible(endFlagVisible.NONE);
        mCurrentVisible = TutorialVisible.None;
    }

    /// <summary>
    /// This method and the next two change visibility without touching mCurrentVisible.
    /// </summary>
    public void SetBGVisible()
    {
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP);
    }

    public void SetCharacterMessageVisible()
    {
        UpdateVisible(endFlagVisible.BG | endFlagVisible.DESC | endFlagVisible.SKIP);
    }

    public void SetNarrationVisible()
    {
        UpdateVisible(endFlagVisible.BG | endFlagVisible.SKIP | endFlagVisible.NARRATION);
    }

    /// <summary>
    /// Each setter null-checks its reference, so an unassigned Inspector field is simply ignored.
    /// </summary>
    private bool Visible_NONE
    {
        set
        {
            if (gameObject != null)
                gameObject.SetActive(value);
        }
    }

    private bool Visible_BG
    {
        set
        {
            if (BG != null)
                BG.gameObject.SetActive(value);
        }
    }

    private bool Visible_Portrait
    {
        set
        {
            if (Portrait != null)
                Portrait.SetActive(value);
        }
    }

    private bool Visible_Name
    {
        set
        {
            if (Name != null)
                Name.SetActive(value);
        }
    }

    private bool Visible_Desc
    {
        set
        {
            if (TalkTextWindow != null)
                TalkTextWindow.SetActive(value);
        }
    }

    private bool Visible_SystemMessage
    {
        set
        {
            if (SystemMessage != null)
                SystemMessage.SetActive(value);
        }
    }

    /// <summary>
    /// DOWN appears in no flag combination in this class, so each UpdateVisible hides DownPoint and
    /// only OnCompleateTyping shows it again.
    /// </summary>
    private bool Visible_Down
    {
        set
        {
            if (DownPoint != null)
                DownPoint.SetActive(value);
        }
    }

    private bool Visible_Select
    {
        set
        {
            if (HighLight != null)
                HighLight.SetActive(value);
        }
    }

    private bool Visible_Skip
    {
        set
        {
            if (Skip != null)
                Skip.SetActive(false);
        }
    }

    /// <summary>
    /// The NARRATION bit toggles NarrationBG's object; the Narration text holder itself is not
    /// switched here.
    /// </summary>
    private bool Visible_Narration
    {
        set
        {
            if (NarrationBG != null)
                NarrationBG.gameObject.SetActive(value);
        }
    }

    #endregion

    #region Properity Control Method

    /// <summary>
    /// Shared with TutorialManager's InstanceController, so any code reading that flag can see
    /// whether text is still being typed.
    /// </summary>
    private bool IsTyping
    {
        get
        {
            return (SingletoneMonobehaviour<TutorialManager>.Instance.InstanceController.IsTyping);
        }
        set
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.InstanceController.IsTyping = value;
        }
    }

    /// <summary>
    /// Asks the dialogue controller to finish its text at once; only the dialogue window is
    /// affected, not the narration.
    /// </summary>
    public void OnRequestTypingEnd()
    {
        mCharacterMessage.OnFinishTyping();
    }

    /// <summary>
    /// Handles the completion events of both text controllers.
    /// </summary>
    private void OnCompleateTyping()
    {
        DownPoint.SetActive(true);
        IsTyping = false;
    }

    #endregion

    #region global method

    /// <summary>
    /// Moves this object to the last sibling index, so UI drawing order puts it above its siblings;
    /// the object must have a parent.
    /// </summary>
    public void updateLastSibling()
    {
        gameObject.transform.SetSiblingIndex(gameObject.transform.parent.childCount - 1);
    }
    #endregion
}
