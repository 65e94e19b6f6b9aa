/*
 * Screen that lists the player's friends as helpers for a chosen stage and charges coins to
 * refresh that list. Open stores the stage id passed as param. Start builds one HelperListItem row
 * per entry in UserDataManager.FriendInfos. Clicking a row sends the stage id and the friend's uid
 * to the party-select state. The refresh button chains two yes/no popups: confirming spends 2000
 * coins when the balance covers it, otherwise a second popup offers to jump to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System;

public class SelectHelper : BaseUIFrame {
    #region member
    [SerializeField]
    private ScrollViewHelper _scrollViewHelper;

    /// <summary>
    /// Stage chosen before this screen opened, or -1 when Open received a null param; Push returns
    /// it, and it is the first element of the list sent when a helper is clicked.
    /// </summary>
    private int _selectStageId;
    #endregion

    #region OnClickButton
    public void OnClickBackButton() {
        GameSceneController.Instance.CloseUi(this);
    }

    public void OnClickRefreshButton() {
        JJDebug.Log("Click Refresah");
        UIManager.Instance.OpenYesNoPopUp(string.Format("Refresh Friend's Info"), string.Format("Use 2000 Coin"), OnRefreshFriendInfo);
    }
    #endregion

    public override void Open(object param) {
        base.Open(param);
        // A non-null param must be a boxed int, because the unboxing cast throws
        // InvalidCastException for any other type.
        _selectStageId = (null == param) ? -1 : (int)param;
    }

    public override object Push() {
        return _selectStageId;
    }

    /// <summary>
    /// Callback of the refresh popup, where value is the bool from the yes/no popup. On yes the
    /// 2000-coin cost is taken only when Coin is at least 2000, e.g. 2500 leaves 500; with 1999 the
    /// buy-coin popup opens instead and nothing is spent.
    /// </summary>
    private void OnRefreshFriendInfo(int popUpId, object value) {
        JJDebug.Log("Refresh Friend's Info : " + (bool)value);
        if (true == (bool)value) {
            //재화 비교 후,
            //소모
            if(2000 <= UserDataManager.Coin.Value) {
                UserDataManager.Coin.Value -= 2000;
            }
            //소모하려고 했더니 부족
            else {
                UIManager.Instance.OpenYesNoPopUp(string.Format("Not enough Coin"), string.Format("Do you want to buy coin ?"), OnBuyCoin);
            }
        }
        else {
            // Only the no branch closes the popup here.
            UIManager.Instance.ClosePopUp(popUpId);
        }
    }

    private void OnBuyCoin(int popUpId, object value) {
        JJDebug.Log("Go to shop : " + (bool)value);
        if(true == (bool)value) {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 3); //gold
        }
    }

    /// <summary>
    /// Builds one helper row from the prefab and adds it to the scroll view before filling it. If
    /// the prefab or its HelperListItem component is missing, the friend is skipped without notice.
    /// Only the leader's level, attack and defence are read from leadercharacter.
    /// </summary>
    private void AddItem(ulong friendUid, string userName, int userLv, MonsterInfo leadercharacter, TimeSpan coolTime, int getPoint) {
        GameObject obj = ResourceManager.Instance.Prefab_Create("HelperLIstItem", false) as GameObject;
        if (null == obj) {
            return;
        }

        HelperListItem item = obj.GetComponent<HelperListItem>();
        if (null == item) {
            return;
        }

        _scrollViewHelper.AddItem(item);
        item.Set(friendUid, leadercharacter.level.Value, userName, userLv, leadercharacter.att.Value, leadercharacter.def.Value, coolTime, getPoint, OnClickHelperListItem);
    }

    private void OnClickHelperListItem(ulong friendUid) {
        JJDebug.Log("Click Friend : " + friendUid);
        // The stage id is cast to ulong so both values fit one list; a stored -1 becomes
        // 18446744073709551615.
        List<ulong> param = new List<ulong>() { (ulong)_selectStageId, friendUid  };
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_quest_select_party, param);
    }

    #region unity method
    protected override void OnEnable() {
        base.OnEnable();
        // Subscribing here and unsubscribing in OnDisable keeps the back-button handler attached
        // only while this screen is active, so re-enabling never stacks a second subscription.
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected override void OnDisable() {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }

    private void Start () {
        foreach(FriendInfo data in UserDataManager.FriendInfos.List) {
            // Every friend gets a zero cool time and 1000 points here.
            AddItem(data.UId, data.UserName, data.UserLevel.Value, data.LeaderCharacter, new TimeSpan(), 1000);
        }

        // Content size is recalculated once, after all rows are added, so the scroll area covers
        // them.
        _scrollViewHelper.CalcurateContentSize();
    }

    private void Update () {
	
	}
    #endregion
}
