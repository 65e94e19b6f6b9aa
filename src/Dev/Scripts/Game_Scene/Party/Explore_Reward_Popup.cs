/*
 * Lists the rewards of an exploration in a popup. Open takes an RAdventure and a
 * static_adventure_item, and Create_RewardList gathers TypeIdCount rewards from the adventure
 * table and creates one reward item for each under Reward_Parent. Close removes those items, and
 * confirm or the back button closes the popup through UIManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Explore_Reward_Popup : BasePopUpFrame
{
    [SerializeField] Transform Reward_Parent;

    private RAdventure MyAdventureInfo;
    private static_adventure_item advent_info;

    private int levelcount = 3;

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);
        MyAdventureInfo = (RAdventure)param[0];
        advent_info = (static_adventure_item)param[1];
        Create_RewardList();
    }

    /// <summary>
    /// This overload only plays the popup sound; the parameterised Open does not play it and builds
    /// the reward list instead.
    /// </summary>
    public override void Open(int popupId, Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }

    public override void Close()
    {
        base.Close();
        Util.RemoveChildren(Reward_Parent);
    }

    public void Create_RewardList()
    {
        List<TypeIdCount> temp = new List<TypeIdCount>();

        // A play_id of 0 collects rewards from every default_id entry in order, so two default ids
        // with 3 and 2 rewards give 5 items; any other play_id lists only that entry's rewards.
        if (MyAdventureInfo.play_id == 0)
        {
            for(int i = 0; i < advent_info.default_id.Count; ++i)
            {
                temp.AddRange(Singletone<DataTableManager>.Instance.adventure_table_DataTable.GetData(advent_info.default_id[i]).GetReward());
            }
        }
        else
        {
            temp = Singletone<DataTableManager>.Instance.adventure_table_DataTable.GetData(MyAdventureInfo.play_id).GetReward();
        }

        for(int i = 0; i < temp.Count; ++i)
        {
            Item_Explore_Reward.Create_Item(temp[i], Reward_Parent, Vector3.zero, Vector3.one);
        }
    }
}
