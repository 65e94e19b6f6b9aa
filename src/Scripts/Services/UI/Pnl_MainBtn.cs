/*
 * Runs the lobby's bottom menu bar: five buttons that switch the scene state, badge counts on two
 * of them, a highlight on the button that owns the current screen, and a rotating system message
 * line. Open and Close register and remove the bar with UIManager as static UI. AddSystemChat
 * stores notices by type and sub id. While the bar is active, a coroutine cycles through those
 * notices and shows each live one for six seconds. Callers update the badges and the highlight
 * through Refresh_NewCount and Btn_Effect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class Pnl_MainBtn : BaseUIFrame
{
    #region Serialized Attribute
    [SerializeField]
    private Text _systemChat;
    [SerializeField]
    private Text[]      Btn_Newcount = null;
    [SerializeField]
    private Animator[]  Btn_Animator = null;
    [SerializeField]
    private Button Home;
    [SerializeField]
    private Button Party;
    [SerializeField]
    private Button Upgrade;
    [SerializeField]
    private Button Friend;
    [SerializeField]
    private Button Shop;
    #endregion

    #region Private Attribute
    private bool Pause = false;
    private int Current_Index = -1;
    /// <summary>
    /// Notices are grouped by type, then by sub id. A notice with the same type and sub id replaces
    /// the earlier one.
    /// </summary>
    Dictionary<NOTICE_TYPE, Dictionary<int, notice_info>> notice_list = new Dictionary<NOTICE_TYPE, Dictionary<int, notice_info>>();
    #endregion

    #region Public Methods
    /// <summary>
    /// SetHome through SetShop only toggle whether each button accepts clicks.
    /// </summary>
    public void SetHome(bool iIs)
    {
        Home.interactable = iIs;
    }
    public void SetParty(bool iIs)
    {
        Party.interactable = iIs;
    }
    public void SetUpgrade(bool iIs)
    {
        Upgrade.interactable = iIs;
    }
    public void SetFriend(bool iIs)
    {
        Friend.interactable = iIs;
    }
    public void SetShop(bool iIs)
    {
        Shop.interactable = iIs;
    }

    public override void Open(object param)
    {
        base.Open(param);
        SingletoneMonobehaviour<UIManager>.Instance.AddStaticUi(this);
    }
    public override void Close()
    {
        base.Close();
        SingletoneMonobehaviour<UIManager>.Instance.RemoveStaticUi(this);
    }
    #endregion

    #region Life Cycle
    protected override void OnEnable()
    {
        base.OnEnable();
        // The coroutine is started by name so the string form of StopCoroutine in OnDisable and
        // AddSystemChat can stop it.
        StartCoroutine("Swap_Notice_Msg");
    }
    protected override void OnDisable()
    {
        StopCoroutine("Swap_Notice_Msg");
        base.OnDisable();
    }
    #endregion

    #region Interface Method
    public void AddSystemChat(notice_info noticeinfo)
    {
        // The coroutine enumerates the dictionaries, and changing a Dictionary during foreach
        // throws when enumeration resumes, so it is stopped while they change. Restarting it
        // begins the rotation again from the first notice. The active check matters because Unity
        // will not start a coroutine on an inactive object.
        if (gameObject.activeInHierarchy) StopCoroutine("Swap_Notice_Msg");
        if (!notice_list.ContainsKey(noticeinfo.type)) notice_list.Add(noticeinfo.type, new Dictionary<int, notice_info>());
        if (!notice_list[noticeinfo.type].ContainsKey(noticeinfo.sub_id))
            notice_list[noticeinfo.type].Add(noticeinfo.sub_id, noticeinfo);
        else
            notice_list[noticeinfo.type][noticeinfo.sub_id] = noticeinfo;
        if (gameObject.activeInHierarchy) StartCoroutine("Swap_Notice_Msg");
    }
    #endregion

    #region Private Methods
    IEnumerator Swap_Notice_Msg()
    {
        while (true)
        {
            // With nothing to show, the loop checks once a second instead of spinning.
            if (notice_list.Count == 0) { yield return new WaitForSeconds(1f); continue; }

            foreach (KeyValuePair<NOTICE_TYPE, Dictionary<int, notice_info>> pair in notice_list)
            {
                foreach (KeyValuePair<int, notice_info> subpair in pair.Value)
                {
                    // Expired notices stay in the list but are skipped. The one-frame yield keeps
                    // the endless loop from freezing the game when every notice has expired.
                    if (subpair.Value.end_time < SingletoneMonobehaviour<TimeManager>.Instance.Now())
                    { yield return null; continue; }
                    int count = 0;
                    // count runs from 0 through 5, so each notice is shown for six one-second
                    // steps. BUF notices rebuild their text at each step so the remaining time
                    // counts down.
                    while (count <= 5)
                    {
                        switch (subpair.Value.type)
                        {
                            case NOTICE_TYPE.BUF:
                                _systemChat.text = string.Format("{0}{1}", subpair.Value.msg, SingletoneMonobehaviour<TimeManager>.Instance.Str_Delay_Time(subpair.Value.end_time));
                                break;
                            case NOTICE_TYPE.EVENT:
                                _systemChat.text = subpair.Value.msg;
                                break;
                            case NOTICE_TYPE.SYSTEM:
                                _systemChat.text = subpair.Value.msg;
                                break;
                        }
                        yield return new WaitForSeconds(1f); ++count;
                    }
                }
            }

        }
    }
    #endregion

    #region Support
    /// <summary>
    /// Each menu button plays the touch sound and switches the scene state. The shop button also
    /// passes 0 as an extra argument to SetState.
    /// </summary>
    public void OnClickHomeButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_lobby_middle);
    }
    public void OnClickPartyButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_partymenu);
    }
    public void OnClickUpgradeButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_upgrade);
    }
    public void OnClickFriendButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_friendmenu);
    }
    public void OnClickShopButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop,0);
    }
    /// <summary>
    /// New 카운트를 갱신시켜준다.
    /// </summary>
    public void Refresh_NewCount()
    {
        // Indices follow Btn_Effect's order, where 1 is party and 3 is friend, so the array needs
        // at least four entries.
        if (Btn_Newcount == null || Btn_Newcount.Length <= 0) return;

        int _count = 0;

        // The party badge sums new balls, materials and items; for example, 2 + 0 + 3 shows 5.
        _count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWBALL);
        _count += Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWMATERIAL);
        _count += Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.NEWEITEM);
        Util.Set_NewCount(Btn_Newcount[1], _count);

        _count = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.REQUEST_FRIEND);
        Util.Set_NewCount(Btn_Newcount[3], _count);
        
    }

    
    public void Btn_Effect(GAME_UI_STATE statetype)
    {
        int _btn_index = -1;
        // Maps each screen to the button that owns it; for example, prefab_ui_skillupgrade gives
        // 2, the upgrade button.
        switch (statetype) // 0 : 홈 1 : 파티 2 : 강화 3 : 친구 4 : 상점
        {
            case GAME_UI_STATE.prefab_ui_lobby_middle:
            case GAME_UI_STATE.prefab_ui_quest:
            case GAME_UI_STATE.prefab_ui_singlequest:
            case GAME_UI_STATE.prefab_ui_multiquest:
            case GAME_UI_STATE.prefab_ui_exploreList:
            case GAME_UI_STATE.prefab_ui_eventquest:
            case GAME_UI_STATE.prefab_ui_explore:
                _btn_index = 0;
                break;

            case GAME_UI_STATE.prefab_ui_item_partyequip:
            case GAME_UI_STATE.prefab_ui_partymenu:
            case GAME_UI_STATE.prefab_ui_partymain:
            case GAME_UI_STATE.prefab_ui_sell_equip:
            case GAME_UI_STATE.prefab_ui_materialList:
            case GAME_UI_STATE.prefab_ui_Itemlist:
                _btn_index = 1;
                break;

            case GAME_UI_STATE.prefab_ui_upgrade:
            case GAME_UI_STATE.prefab_ui_upgrade_material:
            case GAME_UI_STATE.prefab_ui_equip_upgrade:
            case GAME_UI_STATE.prefab_ui_skillupgrade:
                _btn_index = 2;
                break;

            case GAME_UI_STATE.prefab_ui_friendmenu:
            case GAME_UI_STATE.prefab_ui_myprofile:
            case GAME_UI_STATE.prefab_ui_friendlist:
            case GAME_UI_STATE.prefab_ui_searchfriend:
            case GAME_UI_STATE.prefab_ui_friend_request:
                _btn_index = 3;
                break;

            case GAME_UI_STATE.prefab_ui_shop:
                _btn_index = 4;
                break;
        }

        // Only the matching animator gets is_click set to true. A state not listed leaves the
        // index at -1, so no button is highlighted.
        for (int i = 0; i < Btn_Animator.Length; ++i)
            Btn_Animator[i].SetBool("is_click", i == _btn_index);
    }
    #endregion
}
