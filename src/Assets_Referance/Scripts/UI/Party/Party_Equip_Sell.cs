/*
 * Lets the player pick owned equipment to sell and see its total price, then sends the sale to the
 * server. Items are dragged from a sortable list into a row of sell slots: the In_Drop and
 * Out_Drop callbacks keep the Regist_Sell array, the slot objects and each list entry's marker in
 * step, and every change recomputes the price. Btn_Sell opens a confirm dialog, and its callback
 * posts the chosen uids. On reply, the sold items are removed from the inventory, the whole screen
 * is cleared and the slots and list are rebuilt. Regist_Sell must be refilled to its fixed length
 * by Set_Sell_Slot after every clear, because drops write into it by slot index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Party_Equip_Sell : BaseUIFrame
{
    [SerializeField]
    private List<DropZone> Sell_List;

    [SerializeField]
    private Drag_Module Sell_Drag;

    [SerializeField]
    private Drag_Module Party_Drag;

    [SerializeField]
    private Text Sell_Price_Text;

    [SerializeField]
    private Character_Sort Item_Sort;

    [SerializeField]
    private Text Equip_MaxCount;

    /// <summary>
    /// Sum over filled slots of base sell price times item level, rebuilt from scratch by
    /// Refresh_Sell_Price.
    /// </summary>
    private int Sell_Price;
    /// <summary>
    /// Fixed-length array of sell slots, null meaning empty; an entry's position is the slot index
    /// parsed from the drop zone's name.
    /// </summary>
    private List<Item_Equip> Regist_Sell = new List<Item_Equip>();
    /// <summary>
    /// Items of the sortable list keyed by uid; slot changes look entries up here to update their
    /// marker, so every uid in a sell slot is expected to be present.
    /// </summary>
    private Dictionary<UInt64, Item_Equip> All_equip_list = new Dictionary<UInt64, Item_Equip>();

    public override void Open(object param)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        base.Open(param);
        // Callbacks are wired and the slot array is filled before the list is built, since
        // building the list reads Regist_Sell.
        Set_CallBack();
        Set_Sell_Slot();
        Item_Sort.Set_Option(Character_Sort.ListType.Item, Create_Equip_List);
    }

    public override void Close()
    {
        base.Close();
        // Reset_Data leaves Regist_Sell empty, so a later Open must run Set_Sell_Slot again before
        // any drop.
        Reset_Data();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the unsubscribe in OnDisable so the back button only closes this screen
        // while it is enabled.
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    private void Reset_Data()
    {
        UserDataManager.ItemInfos.SetNew();

        for (int i = 0; i < Sell_List.Count; i++)
        {
            Sell_List[i].Clear();
        }
        Party_Drag.Clear();

        Regist_Sell.Clear();
        All_equip_list.Clear();
        Refresh_Sell_Price();
    }

    private void Set_CallBack()
    {
        for (int i = 0; i < Sell_List.Count; i++)
        {
            Sell_List[i].In_drop_callback = In_Drop;
            Sell_List[i].Out_drop_callback = Out_Drop;
        }
    }

    private void Set_Sell_Slot()
    {
        Regist_Sell.Clear();
        // Ten null entries; any slot index parsed from a drop zone name must stay below this
        // count.
        for (int i = 0; i < 10; i++)
        {
            Regist_Sell.Add(null);
        }
    }

    /// <summary>
    /// Passed to Item_Sort as the rebuild callback, so it must cope with sell slots that are
    /// already filled.
    /// </summary>
    private void Create_Equip_List()
    {
        Party_Drag.Clear();
        All_equip_list.Clear();
        List<ItemInfo> Sort_List = Item_Sort.Get_item_List();
        All_equip_list = UserDataManager.ItemInfos.Get_Item_Dic(Party_Drag.transform, Sort_List);
        Party_Drag.Initialize();
        All_Party_List_Refresh();


        // After a rebuild, list entries for items still sitting in sell slots get their sell
        // marker back.
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] != null)
            {
                Regist_Sell[i].SetValue(true);
                // This lookup requires each registered uid to still exist in the rebuilt
                // dictionary.
                All_equip_list[Regist_Sell[i].Get_Uid()].Enable(Util.Dial_Locale(LOCALE_INDEX.target_sell), true, false);
            }
        }
        View_InvenCount();
    }

    private void All_Party_List_Refresh()
    {
        // Markers go by priority: in use, then locked, then max level, then none. The first two
        // get the same flags as the sell marker, while max level keeps the same flags as an
        // ordinary entry.
        foreach (KeyValuePair<UInt64, Item_Equip> pair in All_equip_list)
        {
            if (pair.Value.Check_Use())
            {
                pair.Value.Enable(Util.Dial_Locale(LOCALE_INDEX.object_using), true, false);
            }
            else if (pair.Value.Check_Lock())
            {
                pair.Value.Enable(Util.Dial_Locale(LOCALE_INDEX.object_lock), true, false);
            }
            else if (pair.Value.Check_Max_Level())
            {
                pair.Value.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), false, true);
            }
            else
            {
                pair.Value.Enable(string.Empty, false, true);
            }
        }
    }

    /// <summary>
    /// Same priority as All_Party_List_Refresh for one item; used to restore a list entry when its
    /// item leaves a sell slot.
    /// </summary>
    public void Equip_State_Check(Item_Equip equipment)
    {
        if (equipment.Check_Use())
        {
            equipment.Enable(Util.Dial_Locale(LOCALE_INDEX.object_using), true, false);
        }
        else if (equipment.Check_Lock())
        {
            equipment.Enable(Util.Dial_Locale(LOCALE_INDEX.object_lock), true, false);
        }
        else if (equipment.Check_Max_Level())
        {
            equipment.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), false, true);
        }
        else
        {
            equipment.Enable(string.Empty, false, true);
        }
    }


    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_partymenu);
    }

    public void Btn_Reset()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] == null)
            {
                continue;
            }

            // The entry's marker is restored before the slot copy is destroyed and the slot
            // emptied; the price is recomputed once after the loop.
            Equip_State_Check(All_equip_list[Regist_Sell[i].Get_Uid()]);
            DestroyObject(Regist_Sell[i].gameObject);
            Regist_Sell[i] = null;
        }
        Refresh_Sell_Price();
    }

    public void In_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        // The slot index is the fourth underscore-separated part of the zone's name, so a zone
        // named "a_b_c_4" maps to slot 4.
        int index = System.Convert.ToInt32(dropzone.name.Split('_')[3]);
        Item_Equip target = (Item_Equip)dropobject;
        // An item that is already in a slot is being moved between slots. If the target slot is
        // occupied, the two items swap: for a move from slot 2 to slot 5, which holds X, X is
        // reparented to slot 2 and the moved item ends in slot 5. If the target slot is free, the
        // old slot is just emptied.
        if (Regist_Sell.Contains(target))
        {
            int oldindex = Regist_Sell.IndexOf(target);
            if (Regist_Sell[index] != null)
            {
                Regist_Sell[oldindex] = Regist_Sell[index];
                Util.LinkTransform(Sell_List[oldindex].transform, Regist_Sell[oldindex].transform);
                Regist_Sell[oldindex].transform.localPosition = Vector3.zero;
                Regist_Sell[oldindex].transform.localScale = Vector3.one;
                Regist_Sell[index] = null;
            }
            else
            {
                Regist_Sell[oldindex] = null;
            }
        }
        else
        {
            // A new item dropped on an occupied slot replaces the occupant: that object is
            // destroyed and its list entry gets its normal marker back.
            if (Regist_Sell[index] != null)
            {
                Equip_State_Check(All_equip_list[Regist_Sell[index].Get_Uid()]);
                DestroyObject(Regist_Sell[index].gameObject);
                Regist_Sell[index] = null;
            }
        }

        // In both cases the dropped object is reparented into the target slot and its position and
        // scale are reset.
        Util.LinkTransform(Sell_List[index].transform, dropobject.transform);
        dropobject.transform.localPosition = Vector3.zero;
        dropobject.transform.localScale = Vector3.one;
        Regist_Sell[index] = target;

        All_equip_list[target.Get_Uid()].Enable(Util.Dial_Locale(LOCALE_INDEX.target_sell), true, false);
        Refresh_Sell_Price();
    }

    public void Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        int index = System.Convert.ToInt32(dropzone.name.Split('_')[3]);

        // The uid is read before the slot object is destroyed and the entry nulled, because it is
        // needed afterwards to restore the list marker.
        UInt64 targetuid = Regist_Sell[index].Get_Uid();
        DestroyObject(Regist_Sell[index].gameObject);
        Regist_Sell[index] = null;

        Equip_State_Check(All_equip_list[targetuid]);

        Refresh_Sell_Price();
    }

    private void Refresh_Sell_Price()
    {
        Sell_Price = 0;
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] == null)
            {
                continue;
            }
            ItemInfo item = (ItemInfo)Regist_Sell[i].Get_Data()[0];

            // For example, a base price of 100 at level 3 plus a base price of 50 at level 2 gives
            // 300 + 100 = 400.
            Sell_Price += (item.Item_Data.sell_base_price * item.Level.Value);
        }

        Sell_Price_Text.text = Sell_Price.ToString();
    }

    public void Btn_Sell()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        bool isSell = false;
        string sellactionmsg = Util.Dial_Locale(LOCALE_INDEX.start_sell_1);
        // The scan stops at the first filled slot whose item has rarity_id 3 or more, switching
        // the prompt to start_sell_2. If no slot is filled, isSell stays false.
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] == null)
            {
                continue;
            }
            isSell = true;
            ItemInfo item = (ItemInfo)Regist_Sell[i].Get_Data()[0];

            if (item.Item_Data.rarity_id >= 3)
            {
                sellactionmsg = Util.Dial_Locale(LOCALE_INDEX.start_sell_2);
                break;
            }
        }

        if (!isSell)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.sell), Util.Dial_Locale(LOCALE_INDEX.no_regist_item));
            return;
        }

        // The dialog receives the chosen prompt and the current total, and it reports back through
        // Sell_Popup_CallBack.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(
            "prefab_ui_dlg_selling",
            new object[]
            {
                sellactionmsg,
                Sell_Price
            },
            Sell_Popup_CallBack
        );
    }

    public void Sell_Popup_CallBack(int popupuid, object obj)
    {
        int result = (int)obj;
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupuid);
        // A result of 2 closes the dialog without sending anything.
        if (result == 2)
        {
            return;
        }

        string regist_sell_uids = string.Empty;
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] != null)
            {
                // Each filled slot prepends a comma, so uids 11 and 25 build ",11,25";
                // Substring(1) then gives "11,25". Btn_Sell only opens the dialog when a slot is
                // filled, so the string is not empty here.
                regist_sell_uids = string.Format("{0},{1}", regist_sell_uids, Regist_Sell[i].Get_Uid());
            }
        }
        regist_sell_uids = regist_sell_uids.Substring(1);
        QPacket msg = new QPacket("sellEquipPage", PACKET_TYPE.POST);
        msg.Params.Add("sell_list", regist_sell_uids);
        SingletoneMonobehaviour<TestServer>.Instance.Send(msg, Sell_CallBack, false);
    }

    public void Sell_CallBack(object[] obj)
    {
        // A true first element shows send_sell_post and anything else shows success_sell; the
        // local cleanup below runs either way.
        if ((bool)obj[0] == true)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.sell), Util.Dial_Locale(LOCALE_INDEX.send_sell_post));
        }
        else
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.sell), Util.Dial_Locale(LOCALE_INDEX.success_sell));
        }

        // Sold uids are removed from the inventory before Reset_Data, because Reset_Data empties
        // Regist_Sell and the uids would be lost.
        for (int i = 0; i < Regist_Sell.Count; i++)
        {
            if (Regist_Sell[i] != null)
            {
                UserDataManager.ItemInfos.Remove(Regist_Sell[i].Get_Uid());
            }
        }

        // The order matters: clear everything, restore the ten empty slots, then rebuild the list
        // from the updated inventory.
        Reset_Data();
        Set_Sell_Slot();
        Create_Equip_List();
    }


    public void Btn_Excend_Inven()
    {
        if (Util.Check_Max_Extend_Inven())
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.max_extend));
            return;
        }

        // The gem cost and the number of slots opened per expansion come from the equipment config
        // and fill the extend_inven prompt.
        int consumgem = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_golden_ball"]);
        int openunit = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_open_count"]);


        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.extend_inven), consumgem, openunit), Extend_Inven_CallBack);
    }

    private void Extend_Inven_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        // Only a true answer runs the expansion; its completion callback only refreshes the count
        // label.
        if ((bool)obj == true)
        {
            Util.Extend_Inven(Excend_Inven_CallBack);
        }
    }

    private void Excend_Inven_CallBack(object[] obj)
    {
        View_InvenCount();
    }

    private void View_InvenCount()
    {
        // The count is white while it is below the equipment cap and red once it reaches the cap,
        // for example 50/50 in red.
        Equip_MaxCount.text = string.Format("<color=#{0}>{1}/{2}</color>",
            All_equip_list.Count < UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP] ? "ffffff" : "ff0000"
            ,
            All_equip_list.Count
            ,
            UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP]
        );
    }

}
