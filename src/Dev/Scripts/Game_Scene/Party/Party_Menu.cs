/*
 * Party menu frame. Opening plays a slide sound and writes new-item counts into badge labels, and
 * the menu buttons switch the game scene state by index. Close or the back button plays a cancel
 * sound and closes the frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Party_Menu : BaseUIFrame
{
    [SerializeField] private Text[] MenuNewCount;

    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.CloseUi(this);
    }

    public override void Open(object param)
    {
        base.Open(param);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        Set_NewCount();
    }

    /// <summary>
    /// Badges 0, 2 and 3 get the ball, material and item counts, so MenuNewCount needs at least
    /// four entries; element 1 is left as it is.
    /// </summary>
    private void Set_NewCount()
    {
        int tCount = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWBALL);
        Util.Set_NewCount(MenuNewCount[0], tCount);

        tCount = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWMATERIAL);
        Util.Set_NewCount(MenuNewCount[2], tCount);

        tCount = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWEITEM);
        Util.Set_NewCount(MenuNewCount[3], tCount);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    /// <summary>
    /// The states from prefab_ui_partybase follow in menu order, so index 0 opens
    /// prefab_ui_partybase and index 2 opens the state two entries after it.
    /// </summary>
    public void Btn_Menu(int index)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState((GAME_UI_STATE)(GAME_UI_STATE.prefab_ui_partybase + index));
    }
}
