/*
 * Runs a sell screen where party characters are dragged from a party list into sell slots, and a
 * running sell price is shown. Open wires each drop zone's in/out callbacks and builds the party
 * list. Drops then update Regist_Sell, the slot-indexed list that the price, the confirmation
 * popup and the sell request all read. Selling goes through a confirmation popup whose callback
 * posts the slotted uids to the server, and the server callback clears and rebuilds the screen.
 * Close clears the zones, the drag module and both collections.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DataTableInfo;
using System.Linq;

public class Party_Ball_Sell : BaseUIFrame {
    [SerializeField]
    private List<DropZone> Sell_List;
    [SerializeField]
    private Drag_Module Sell_Drag;
    [SerializeField]
    private Drag_Module Party_Drag;
    [SerializeField]
    private Text Sell_Price_Text;
    private int Sell_Price;
    /// <summary>
    /// Slot-indexed: entry i holds the character sitting in Sell_List[i], or null for an empty
    /// slot.
    /// </summary>
    private List<Item_Character> Regist_Sell = new List<Item_Character>();
    private Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();

    public override void Open(object param) {
        base.Open(param);
        Set_CallBack();
        Create_Party_List();
    }

    public override void Close() {
        base.Close();
        Reset_Data();
    }

    protected override void OnEnable() {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable() {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    private void Reset_Data() {
        for(int i = 0 ; i < Sell_List.Count ; i++) { Sell_List[i].Clear(); }
        Party_Drag.Clear();
        Regist_Sell.Clear();
        All_party_list.Clear();

        Refresh_Sell_Price();
    }

    private void Set_CallBack() {
        for(int i = 0 ; i < Sell_List.Count ; i++) {
            Sell_List[i].In_drop_callback = In_Drop;
            Sell_List[i].Out_drop_callback = Out_Drop;
        }
    }

    private void Create_Party_List() {
        Regist_Sell.Clear();
        // Ten null placeholders let In_Drop and Out_Drop assign by zone index, so a zone's index
        // must be below 10.
        for(int i = 0 ; i < 10 ; i++) { Regist_Sell.Add(null); }

        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Party_Drag.transform, null);
        Party_Drag.Initialize();
        All_Party_List_Refresh();
    }

    private void All_Party_List_Refresh() {
        foreach(KeyValuePair<ulong, Item_Character> pair in All_party_list) { Ball_State_Check(pair.Value); }
    }

    public void Ball_State_Check(Item_Character character) {
        // Picks the character's label by priority: in use, then locked, then max level, else an
        // empty label. Only the first matching state is applied.
        if(character.Check_Use()) { character.Enable(Util.Dial_Locale(LOCALE_INDEX.object_using)); }
        else if(character.Check_Lock()) { character.Enable(Util.Dial_Locale(LOCALE_INDEX.object_lock)); }
        else if(character.Check_Max_Level()) { character.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), false, true); }
        else { character.Enable(string.Empty, false, true); }
    }

    public void OnClickCloseButton() {
        GameSceneController.Instance.CloseUi(this);
    }

    public void Btn_Reset() {
        // Each occupied slot's object is relabelled through Ball_State_Check, destroyed and its
        // entry nulled, and the price is recomputed once at the end.
        for(int i = 0 ; i < Regist_Sell.Count ; i++) {
            if(Regist_Sell[i] == null) { continue; }
            Ball_State_Check(Regist_Sell[i]);
            GameObject.DestroyObject(Regist_Sell[i].gameObject);
            Regist_Sell[i] = null;
        }
        Refresh_Sell_Price();
    }

    public void In_Drop(DropZone dropzone, BaseItemFrame dropobject) {
        // The slot index is the fourth '_'-separated part of the zone's name; a zone named a_b_c_4
        // gives index 4.
        int index = Convert.ToInt32(dropzone.name.Split('_')[3]);

        Item_Character temp = dropobject as Item_Character;
        // A character already in a slot is being moved. If the target slot is occupied, its
        // occupant goes back to the origin slot (a swap); otherwise the origin slot is just
        // emptied.
        if(Regist_Sell.Contains(temp)) {
            int origin = Regist_Sell.IndexOf(temp);
            if(Regist_Sell[index] != null) {
                Regist_Sell[origin] = Regist_Sell[index];
                Util.LinkTransform(Sell_List[origin].transform, Regist_Sell[origin].transform);
                Regist_Sell[origin].transform.localPosition = Vector3.zero;
                Regist_Sell[origin].transform.localScale = Vector3.one;
                Regist_Sell[index] = null;
            } else { Regist_Sell[origin] = null; }
        } else if(Regist_Sell[index] != null) {
            Ball_State_Check(Regist_Sell[index]);
            GameObject.DestroyObject(Regist_Sell[index].gameObject);
            Regist_Sell[index] = null;
        }

        // The dropped object is parented to the zone, centred and reset to unit scale, then stored
        // and labelled as a sale target.
        Util.LinkTransform(Sell_List[index].transform, dropobject.transform);
        dropobject.transform.localPosition = Vector3.zero;
        dropobject.transform.localScale = Vector3.one;
        Regist_Sell[index] = temp;
        Regist_Sell[index].Enable(Util.Dial_Locale(LOCALE_INDEX.target_sell));

        Refresh_Sell_Price();
    }

    public void Out_Drop(DropZone dropzone, BaseItemFrame dropobject) {
        int index = Convert.ToInt32(dropzone.name.Split('_')[3]);

        // Destroys whatever the slot holds and clears it, then recomputes the price.
        Ball_State_Check(Regist_Sell[index]);
        GameObject.DestroyObject(Regist_Sell[index].gameObject);
        Regist_Sell[index] = null;

        Refresh_Sell_Price();
    }

    private void Refresh_Sell_Price() {
        Sell_Price = 0;
        for(int i = 0 ; i < Regist_Sell.Count ; i++) {
            if(Regist_Sell[i] == null) { continue; }
            MonsterInfo temp = Regist_Sell[i].Get_Data()[0] as MonsterInfo;
            // Each slot adds sell_base_price × level × 0.1, truncated to int per slot; base 500 at
            // level 3 gives (int)(500 × 0.3) = 150.
            Sell_Price += (int)((temp.Ball_Data.sell_base_price) * ((temp.level.Value) * 0.1f));
        }
        Sell_Price_Text.text = Sell_Price.ToString();
    }

    public void Btn_Sell() {
        bool check = false;
        string msg = Util.Dial_Locale(LOCALE_INDEX.start_sell_1);

        // The first slot with rarity_id 3 or more, or with an equipped item, switches the warning
        // message and stops the scan; rarity is checked before equipment for each slot.
        for(int i = 0 ; i < Regist_Sell.Count ; i++) {
            if(Regist_Sell[i] == null) { continue; }
            check = true;
            MonsterInfo info = Regist_Sell[i].Get_Data()[0] as MonsterInfo;
            if(info.Ball_Data.rarity_id >= 3) {
                msg = Util.Dial_Locale(LOCALE_INDEX.start_sell_2);
                break;
            }

            EquipInfo equip = UserDataManager.EquipInfos.Char_Using_Item(info.Key);
            if(equip != null) {
                msg = Util.Dial_Locale(LOCALE_INDEX.start_sell_3);
                break;
            }
        }

        // With no occupied slot, a notice opens instead of the sell popup.
        if(!check) {
            UIManager.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.sell), Util.Dial_Locale(LOCALE_INDEX.no_regist_char));
            return;
        }

        UIManager.Instance.OpenPopUp("prefab_ui_dlg_selling", new object[] { msg, Sell_Price }, Sell_Popup_CallBack);
    }

    public void Sell_Popup_CallBack(int popupuid, object obj) {
        int i = (int)obj;
        UIManager.Instance.ClosePopUp(popupuid);
        // A popup result of 2 cancels; any other int goes on with the sale.
        if(i == 2) { return; }
        List<ulong> list = new List<ulong>();
        for(int j = 0 ; j < Regist_Sell.Count ; j++) {
            if(Regist_Sell[j] == null) { continue; }
            list.Add(Regist_Sell[j].Get_Uid());
        }
        QPacket packet = new QPacket("sellBallPage", PACKET_TYPE.POST);
        packet.Params.Add("sell_list", ListToJson(list));
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Sell_CallBack, false);
    }

    /// <summary>
    /// Builds an object keyed by position with unquoted keys; uids 11 and 42 give {0:11,1:42}.
    /// Substring(1) drops the leading comma, so it is reached only with at least one uid, which
    /// Btn_Sell's check ensures.
    /// </summary>
    public string ListToJson(List<ulong> list) {
        string json = string.Empty;
        for(int i = 0 ; i < list.Count ; i++) {
            json += string.Format(",{0}:{1}", i, list[i]);
        }
        json = json.Substring(1);

        return "{" + json + "}";
    }

    public void Sell_CallBack(object[] obj) {
        UIManager.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.sell), Util.Dial_Locale(LOCALE_INDEX.success_sell));
        // After a successful sale the screen is cleared and rebuilt from UserDataManager.
        Reset_Data();
        Create_Party_List();
    }
}
