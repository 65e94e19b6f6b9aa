/*
 * Quest menu panel that routes to the single quest screen and closes itself on its back button or
 * the device back button.
 */
using UnityEngine;

public class Pnl_Quest : BaseUIFrame
{
    public void OnClickBackButton()
    {
        // Asks the scene controller to close this frame.
        GameSceneController.Instance.CloseUi(this);
    }

    public void OnClickSingleQuestButton()
    {
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_singlequest);
    }

    public void OnClickMultiQuestButton()
    {
        // Multi-play does not open a screen. It shows a confirm popup titled "MultiPlay", which
        // OnClosePopUp closes.
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp("MultiPlay", "MultiPlay", OnClosePopUp);
    }

    private void OnClosePopUp(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

    public void OnClickExplorerQuestButton()
    {
    }

    public void OnClickEventQuestButton()
    {
        // Event quests likewise only show a confirm popup titled "Event".
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp("Event", "Event", OnClosePopUp);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // While the panel is enabled, the device back button closes it through OnClickBackButton.
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }

    private void Start()
    {
    }

    private void Update()
    {

    }
}
