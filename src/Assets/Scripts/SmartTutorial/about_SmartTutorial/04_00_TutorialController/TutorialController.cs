/*
 * Drives one tutorial step at a time and gates the player's attempts to move on. ExecuteTutorial
 * picks the view call for a step, either from a data-table row looked up by ID or from values
 * passed in, and then opens a 0.8-second input delay. Button clicks arrive as string keys through
 * OnClickEvent and are routed to next-step, highlight or skip handling. IsSuitableNextTutorial
 * rejects a next-step request while text is typing, during the delay, or on a touch step that was
 * not triggered by a highlight click. Awake registers the controller with TutorialManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using Tutorial;

public class TutorialController : MonoBehaviour
{
    const float DELAY_TIME = 0.8f;
    public bool IsTyping = false;
    public bool IsDelay = false;
    /// <summary>
    /// Row of the step started by ID; it is null for steps started from explicit values, which
    /// turns off the touch-only rule in IsSuitableNextTutorial.
    /// </summary>
    static_tutorial_master_item mTutorialElement;

    void Awake()
    {
        Initialize();
    }

    void Initialize()
    {
        TutorialManager.Instance.InstanceController = this;
    }
    //Datatable 의 Data로 실행
    public void ExecuteTutorial(int iID)
    {
        var tutorial_view = TutorialManager.Instance.InstanceView;
        var csv_data = Singletone<DataTableManager>.Instance.tutorial_master_DataTable.GetData(iID);
        // Kept so that later input checks can read the step's dataType.
        mTutorialElement = csv_data;

        switch (csv_data.dataType)
        {
            case endTutorialType.TYPE_CHARACTER_MESSAGE:
                //캐릭터 대사
                tutorial_view.SetCharacterMessage(csv_data.locale_id, csv_data.character_id);
                break;

            // Touch steps make no view call and wait for a highlight click, which
            // IsSuitableNextTutorial enforces.
            case endTutorialType.TYPE_TOUCH:
                //하이라이트
                break;

            case endTutorialType.TYPE_SYSTEM_MESSAGE:
                //시스템 대사
                tutorial_view.SetSystemMessage(csv_data.locale_id);
                break;
            case endTutorialType.TYPE_SYSTEM_MESSAGE_INVISIBLE_SKIP:
                //시스템 대사(입력체크X, 스킵불가)
                tutorial_view.SetSystemMessageInvisibleSkip(csv_data.locale_id);
                break;

            case endTutorialType.TYPE_NARRATION:
                //나레이션
                tutorial_view.SetNarration(csv_data.locale_id);
                break;
            case endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP:
                //나레이션(입력체크X, 스킵불가)
                tutorial_view.SetNarrationInvisibleSkip(csv_data.locale_id);
                break;
        }
        // The input delay starts for every step type, touch steps included.
        StartCoroutine(OnUpdateTutorial());
    }

    //Datatable 의 Data로 null
    public void ExecuteTutorial(endTutorialType iDataType, string iLocale, int iCharacterId, string iBGName = null)
    {
        var tutorial_view = TutorialManager.Instance.InstanceView;
        // Clearing the stored row keeps a previous touch step's rule from blocking this step's
        // background clicks.
        mTutorialElement = null;
        switch (iDataType)
        {
            case endTutorialType.TYPE_CHARACTER_MESSAGE:
                //캐릭터 대사
                tutorial_view.SetCharacterMessage(iLocale, iCharacterId);
                break;

            case endTutorialType.TYPE_TOUCH:
                //하이라이트
                break;

            case endTutorialType.TYPE_SYSTEM_MESSAGE:
                //시스템 대사
                tutorial_view.SetSystemMessage(iLocale);
                break;
            case endTutorialType.TYPE_SYSTEM_MESSAGE_INVISIBLE_SKIP:
                //시스템 대사(입력체크X, 스킵불가)
                tutorial_view.SetSystemMessageInvisibleSkip(iLocale);
                break;

            case endTutorialType.TYPE_NARRATION:
                //나레이션
                tutorial_view.SetNarration(iLocale, iBGName);
                break;
            case endTutorialType.TYPE_NARRATION_INVISIBLE_SKIP:
                //나레이션(입력체크X, 스킵불가)
                tutorial_view.SetNarrationInvisibleSkip(iLocale, iBGName);
                break;
        }
        StartCoroutine(OnUpdateTutorial());
    }

    /// <summary>
    /// 문장출력시 터치시, obj 강조 수행 확인.
    /// </summary>
    /// <param name="enTypeCaller"></param>
    /// <returns></returns>
    bool IsSuitableNextTutorial(endTypeNextTutorialEventCaller enTypeCaller)
    {
        bool isSue = true;

        // A request that arrives during typing is spent on finishing the text at once rather than
        // on advancing, so the first tap completes the line and a later tap can proceed.
        if (IsTyping)
        {
            TutorialManager.Instance.InstanceView.OnRequestTypingEnd();
            isSue = false;
        }

        if (IsDelay)
        {
            isSue = false;
        }

        // With a null row the switch value is null and matches no case, so only the typing and
        // delay checks apply. Example: on a touch step a CLICK_BG request from the NEXT button is
        // rejected, while CLICK_HIGHLIGHT passes.
        switch (mTutorialElement?.dataType)
        {
            case endTutorialType.TYPE_TOUCH:
                {
                    if (enTypeCaller != endTypeNextTutorialEventCaller.CLICK_HIGHLIGHT)
                    {
                        isSue = false;
                    }
                }
                break;
        }

        return isSue;
    }

    IEnumerator OnUpdateTutorial()
    {
        // IsDelay stays true for DELAY_TIME seconds, so taps right after a step starts are ignored
        // by IsSuitableNextTutorial.
        IsDelay = true;
        yield return new WaitForSeconds(DELAY_TIME);
        IsDelay = false;
    }

    #region Event
    void onRequestNextTutorial(endTypeNextTutorialEventCaller enTypeCaller)
    {
        //텍스트 출력중 or 딜레이 확인
        if (IsSuitableNextTutorial(enTypeCaller) == false)
        {
            return;
        }
    }

    void onRequestSkip()
    {
        string stTitle = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 6);
        string stMessage = Util.Dial_Locale(LOCALE_INDEX.skip_tutorial);

        UIManager.Instance.OpenYesNoPopUp(stTitle, stMessage, onCallbackPopupMenu_Skip);
    }

    void onCallbackPopupMenu_Skip(int popupIndex, object answer)
    {
        // The popup answer is unboxed as bool. The popup is closed before the check, so both
        // answers dismiss it and only a true answer asks TutorialManager to skip.
        bool isAnswer = (bool)answer;
        UIManager.Instance.ClosePopUp(popupIndex);

        if (false == isAnswer)
        {
            return;
        }

        TutorialManager.Instance.RequestSkip();
    }


    /// <summary>
    /// Hight Light 버튼, 컨트롤 수행시 진행할 추가 행위 정의.
    /// </summary>
    void onClickHighLight()
    {
    }

    //하이라이팅 오브젝트 이벤트 감시
    void OnClickHighLight(BaseItemFrame vaItemHelper)
    {
        // Click_Event takes precedence, and Press_Event runs only when no click handler is set.
        // The next-step request follows either way, tagged as a highlight click.
        if (null != vaItemHelper.Click_Event)
        {
            vaItemHelper.Click_Event(vaItemHelper);
        }

        else if (null != vaItemHelper.Press_Event)
        {
            vaItemHelper.Press_Event(vaItemHelper);
        }

        onRequestNextTutorial(endTypeNextTutorialEventCaller.CLICK_HIGHLIGHT);
    }
    #endregion

    #region OnClickEvent
    public void OnClickEvent(string stKey)
    {
        JJDebug.Log($"[OnClickEvent] {stKey} Caller : {EventSystem.current}");
        // IsDefined with a string matches enum member names exactly, so unknown keys return here
        // instead of making Enum.Parse throw.
        if (false == System.Enum.IsDefined(typeof(endButtonType), stKey))
        {
            return;
        }

        endButtonType enCaller = (endButtonType)System.Enum.Parse(typeof(endButtonType), stKey);

        switch (enCaller)
        {
            case endButtonType.NEXT:
                onRequestNextTutorial(endTypeNextTutorialEventCaller.CLICK_BG);
                break;

            case endButtonType.HIGHLIGHT:
                onClickHighLight();
                break;

            case endButtonType.SKIP:
                onRequestSkip();
                break;
        }
    }
    #endregion
}
