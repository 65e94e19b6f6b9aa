/*
 * Shows one character's equipment screen: its portrait and stats, its equip slots (empty, locked
 * or holding an item) and a sortable, draggable inventory of equip items. Open takes a MonsterInfo
 * as param, finds the UI camera, wires drop and drag callbacks, and hands Create_Item_List to
 * Item_Sort; Set_Equip_Info later copies equipped items out of All_Item_list by uid. While an item
 * is dragged, raycasts under the pointer compare its stats with any item underneath. Dropping on a
 * slot stores the slot and item uid, asks for confirmation and posts the change, and the server
 * callback rebuilds everything. Locked slots can be opened through a paid request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataTableInfo;
using System;
using System.Linq;

public class Party_Equip : BaseUIFrame {
    [SerializeField]
    private List<DropZone> Drop_Equip;
    [SerializeField]
    private Drag_Module Item_Drag;
    [SerializeField]
    private MonsterInfo char_info;
    [SerializeField]
    private Text Equip_MaxCount;
    [SerializeField]
    private Text Tex_Name;
    [SerializeField]
    private Text Tex_Level;
    [SerializeField]
    private Image Img_Rarity;
    [SerializeField]
    private Image Img_Thumbnail;
    [SerializeField]
    private Image Img_Elemental;
    [SerializeField]
    private Image Img_Exp_Bar;
    [SerializeField]
    private Character_Sort Item_Sort;
    [SerializeField]
    private Status_UI Character_Status;

    private Camera UI_Camera;

    /// <summary>
    /// Set by In_Drop and read by Regist_Equip and its callback; together with Drop_Slot it carries
    /// one pending equip across the popup and the server round trip.
    /// </summary>
    private ulong Drop_Item_uid;
    private int Equip_Count = 6;
    /// <summary>
    /// Zero-based slot of the pending drop; -1 means none.
    /// </summary>
    private int Drop_Slot = -1;
    /// <summary>
    /// Slot reported by the clicked lock item, sent as slot_id when unlocking.
    /// </summary>
    private int Lock_Slot = -1;

    private Dictionary<ulong, Item_Equip> All_Item_list = new Dictionary<ulong, Item_Equip>();

    public void OnClickCloseButton() {
        GameSceneController.Instance.CloseUi(this);
    }

    public override void Open(object param) {
        base.Open(param);
        char_info = (MonsterInfo)param;

        Get_Camera();
        Set_CallBack();

        Item_Sort.Set_Option(Character_Sort.ListType.Item, Create_Item_List);
        Set_Character_Info();
        Set_Equip_Info();

        // Starts the equipment tutorial when that phase is unfinished and IsBoot is false.
        if(!TutorialManager.Instance.IsFinish(TutorialPhase.EQUIPMENT) && !TutorialManager.Instance.IsBoot()) {
            SceneControl.Instance.SetHomeSceneState(SceneControl.Home_State.EQUIP);
            TutorialManager.Instance.BootTutorial();
        }
    }

    /// <summary>
    /// Walks up the parents to the one named "UI Layer" and takes the Camera on its "UI Camera"
    /// child. The loop stops once UI_Camera is set or the root is passed, so a camera kept from an
    /// earlier open skips the walk. Drag_CallBack needs this camera.
    /// </summary>
    private void Get_Camera() {
        Transform tr = transform.parent;
        while(UI_Camera == null) {
            if(tr == null) { break; }
            if(tr.name == "UI Layer") {
                UI_Camera = tr.FindChild("UI Camera").GetComponent<Camera>();
            } else { tr = tr.parent; }
        }
    }


    public override void Close() {
        base.Close();
        Reset_Data();
    }


    private void Set_Character_Info() {
        Img_Thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), char_info.Ball_Data.resource_name));
        Tex_Name.text = LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, char_info.Ball_Data.ball_id);
        Tex_Level.text = char_info.level.Value.ToString();
        Img_Rarity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(char_info.Ball_Data.rarity_id, 1));
        Img_Exp_Bar.fillAmount = char_info.Next_ExpBar_Vale();
        Img_Elemental.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ELEMENTAL), char_info.Ball_Data.elemental_id));
    }

    private void Set_Equip_Info() {
        for(int i = 0 ; i < char_info.equip_slot.Equip_Count ; i++) {
            int equip_idx = char_info.equip_slot.Get_Slot_Status(i); //0 : Empty, -1 : locked, 1 : registed;
            switch(equip_idx) {
                case 0:
                    continue;
                case -1:
                    // A locked slot gets a lock item whose click starts the unlock flow.
                    Item_Lock lockitem = Item_Lock.Create_Item(i, Drop_Equip[i].transform, Vector3.zero, Vector3.one);
                    Util.LinkTransform(Drop_Equip[i].transform, lockitem.transform);
                    lockitem.Set_Event_CallBack(Lock_Click_CallBack, null);
                    break;
                default:
                    // A registered slot shows a copy of the inventory item with that uid, so the
                    // item must be in the current All_Item_list.
                    ulong equip_uid = char_info.equip_slot.Get_Slot_Uid(i);
                    if(equip_uid != 0) {
                        Item_Equip eq_item = All_Item_list[equip_uid].Copy().GetComponent<Item_Equip>();
                        Util.LinkTransform(Drop_Equip[i].transform, eq_item.transform);
                        eq_item.transform.localScale = Vector3.one;
                    }
                    break;
            }
        }
        // Resets the stats panel to the character's plain values.
        Set_Data();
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
        UserDataManager.ItemInfos.SetNew();

        Item_Drag.Clear();
        for(int i = 0 ; i < Drop_Equip.Count ; i++) { Drop_Equip[i].Clear(); }
        Drop_Slot = -1;
        Drop_Item_uid = 0;
    }

    private void Create_Item_List() {
        Item_Drag.Clear();
        All_Item_list.Clear();
        // Rebuilds the inventory from the items Item_Sort currently lists. In-use items get the
        // equip label, and the rest get an empty one.
        List<ItemInfo> info = Item_Sort.Get_item_List();
        All_Item_list = UserDataManager.ItemInfos.Get_Item_Dic(Item_Drag.transform, info);
        Item_Drag.Initialize();

        foreach(Item_Equip item in All_Item_list.Values) {
            if(item.Check_Use()) { item.Enable(Util.Dial_Locale(LOCALE_INDEX.equip), true, false); }
            else { item.Enable(string.Empty, false, true); }
        }

        View_InvenCount();

        Item_Drag.Initialize();
    }


    public void Btn_Excend_Inven() {
        if(Util.Check_Max_Extend_Inven()) {
            UIManager.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.max_extend));
            return;
        }

        // Cost and slot count for an expansion come from the equip config table and fill the
        // extend_inven message.
        int cost = int.Parse(DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_golden_ball"].Value);
        int count = int.Parse(DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["expand_open_count"].Value);

        UIManager.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.extend_inven), cost, count), Extend_Inven_CallBack);
    }

    private void Extend_Inven_CallBack(int popupid, object obj) {
        UIManager.Instance.ClosePopUp(popupid);

        // obj is the yes/no result as a bool. On yes the expansion runs, and its callback redraws
        // the count.
        if((bool)obj) { Util.Extend_Inven(Excend_Inven_CallBack); }
    }

    private void Excend_Inven_CallBack(object[] obj) { View_InvenCount(); }

    /// <summary>
    /// Shows count/max, white while below the maximum and red at or above it; 50 items with a
    /// maximum of 50 prints 50/50 in red.
    /// </summary>
    private void View_InvenCount() { Equip_MaxCount.text = string.Format("<color=#{0}>{1}/{2}</color>", (All_Item_list.Count < UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP]) ? "ffffff" : "ff0000", All_Item_list.Count, UserDataManager.user_max_count[MAX_COUNT.MAX_EQUIP]); }

    private void Set_CallBack() {
        for(int i = 0 ; i < Drop_Equip.Count ; i++) { Drop_Equip[i].In_drop_callback = In_Drop; }
        Item_Drag.Drag_CallBack = Drag_CallBack;
        Item_Drag.EndDrag_CallBack = EndDrag_CallBack;
    }

    private void OnClickConfirm(int popupId, object value) {
        UIManager.Instance.ClosePopUp(popupId);
    }

    private void Drag_CallBack(GameObject dragobject) {

        // Runs while an item is dragged: the mouse position goes to world space through UI_Camera,
        // and a zero-direction raycast returns the colliders at that point.
        Vector2 pos = UI_Camera.ScreenToWorldPoint(Input.mousePosition);
        Ray2D ray = new Ray2D(pos, Vector2.zero);

        RaycastHit2D[] cast = Physics2D.RaycastAll(ray.origin, ray.direction);
        Item_Equip target = null;
        for(int i = 0 ; i < cast.Length ; i++) {
            // The first hit tagged ITEM whose name doesn't contain the dragged object's name
            // becomes the comparison target.
            if(cast[i].collider.gameObject.tag == "ITEM" && !cast[i].collider.gameObject.name.Contains(dragobject.name)) {
                target = cast[i].collider.gameObject.GetComponent<Item_Equip>();
                break;
            }
        }

        ItemInfo info = (ItemInfo)dragobject.GetComponent<Item_Equip>().Get_Data()[0];

        string att = string.Empty;
        string hp = string.Empty;
        string spd = string.Empty;
        string luk = string.Empty;
        string def = string.Empty;
        string sp = string.Empty;

        // With no target, each stat shows the character's value and the item's bonus. The bonus is
        // green when positive and white otherwise, with a + prefix for zero or more.
        if(target == null) {
            att = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.att.Value, (info.Attack.Value > 0) ? "00ff00" : "ffffff", (info.Attack.Value >= 0) ? "+" : string.Empty, info.Attack.Value);
            hp = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.hp.Value, (info.Hp.Value > 0) ? "00ff00" : "ffffff", (info.Hp.Value >= 0) ? "+" : string.Empty, info.Hp.Value);
            spd = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.speed.Value, (info.Speed.Value > 0) ? "00ff00" : "ffffff", (info.Speed.Value >= 0) ? "+" : string.Empty, info.Speed.Value);
            luk = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.luck.Value, (info.Lucky.Value > 0) ? "00ff00" : "ffffff", (info.Lucky.Value >= 0) ? "+" : string.Empty, info.Lucky.Value);
            def = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.def.Value, (info.Defend.Value > 0) ? "00ff00" : "ffffff", (info.Defend.Value >= 0) ? "+" : string.Empty, info.Defend.Value);
            sp = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.sp.Value, (info.sp.Value > 0) ? "00ff00" : "ffffff", (info.sp.Value >= 0) ? "+" : string.Empty, info.sp.Value);
        } else {
            // Over another item, the dragged-minus-target difference is shown: green above zero,
            // red below, white at zero. An attack of 12 against 15 shows the character's attack
            // followed by -3 in red.
            ItemInfo target_info = (ItemInfo)target.Get_Data()[0];
            int stat_att = info.Attack.Value - target_info.Attack.Value;
            int stat_hp = info.Hp.Value - target_info.Hp.Value;
            int stat_spd = info.Speed.Value - target_info.Speed.Value;
            int stat_luk = info.Lucky.Value - target_info.Lucky.Value;
            int stat_def = info.Defend.Value - target_info.Defend.Value;
            int stat_sp = info.sp.Value - target_info.sp.Value;

            att = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.att.Value, (stat_att > 0) ? "00ff00" : (stat_att < 0) ? "ff0000" : "ffffff", (stat_att >= 0) ? "+" : string.Empty, stat_att);
            hp = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.hp.Value, (stat_hp > 0) ? "00ff00" : (stat_hp < 0) ? "ff0000" : "ffffff", (stat_hp >= 0) ? "+" : string.Empty, stat_hp);
            spd = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.speed.Value, (stat_spd > 0) ? "00ff00" : (stat_spd < 0) ? "ff0000" : "ffffff", (stat_spd >= 0) ? "+" : string.Empty, stat_spd);
            luk = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.luck.Value, (stat_luk > 0) ? "00ff00" : (stat_luk < 0) ? "ff0000" : "ffffff", (stat_luk >= 0) ? "+" : string.Empty, stat_luk);
            def = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.def.Value, (stat_def > 0) ? "00ff00" : (stat_def < 0) ? "ff0000" : "ffffff", (stat_def >= 0) ? "+" : string.Empty, stat_def);
            sp = string.Format("{0}<color=#{1}> {2}{3}</color>", char_info.sp.Value, (stat_sp > 0) ? "00ff00" : (stat_sp < 0) ? "ff0000" : "ffffff", (stat_sp >= 0) ? "+" : string.Empty, stat_sp);

        }
        Set_Data(att, hp, spd, luk, def, sp);
    }

    private void EndDrag_CallBack(GameObject dragobject) {
        // Ending a drag restores the plain stats.
        Set_Data();
    }

    private void In_Drop(DropZone dropzone, BaseItemFrame dropobject) {
        int drop_index;

        // Zone names carry a one-based slot number as their second '_' part, so slot_2 gives
        // Drop_Slot 1. A name that doesn't parse ends the drop with nothing changed.
        if(!int.TryParse(dropzone.name.Split('_')[1], out drop_index)) { return; }

        Drop_Slot = drop_index - 1;
        int state = char_info.equip_slot.Get_Slot_Status(Drop_Slot);
        // Status -2 cancels and clears Drop_Slot, and -1 (locked) only destroys the dropped
        // object.
        if(state == -2) { Drop_Slot = -1; return; }

        if(state == -1) {
            GameObject.DestroyObject(dropobject.gameObject);
            return;
        }

        // The uid is read before the dragged object is destroyed. Occupied slots ask to replace
        // and empty ones ask to equip; both answers go to Regist_Equip.
        Drop_Item_uid = ((Item_Equip)dropobject).Get_Uid();
        GameObject.DestroyObject(dropobject.gameObject);

        if(state > 0) {
            UIManager.Instance.OpenYesNoPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.delete_already_item), Regist_Equip);
        } else {
            UIManager.Instance.OpenYesNoPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.equip_item_msg), Regist_Equip);
        }
    }

    private void Regist_Equip(int popupid, object obj) {
        UIManager.Instance.ClosePopUp(popupid);
        if(!Convert.ToBoolean(obj)) { return; }
        // Sends the character's ball_id, the item uid and the zero-based slot index.
        QPacket packet = new QPacket("settingEquipmentPage", PACKET_TYPE.POST);
        packet.Params.Add("ball_id", char_info.Ball_Data.ball_id.ToString());
        packet.Params.Add("equip_key", Drop_Item_uid.ToString());
        packet.Params.Add("slot_idx", Drop_Slot.ToString());

        TestServer.Instance.Send(packet, Regist_Equip_CallBack, false);
    }

    private void Regist_Equip_CallBack(object[] obj) {
        // Slot status is read before local data changes. If the slot held an item, that uid is
        // removed from ItemInfos; then the new item is marked registered and the character's
        // equipment is set from the first response value.
        int state = char_info.equip_slot.Get_Slot_Status(Drop_Slot);
        if(state > 0) { UserDataManager.ItemInfos.Remove(char_info.equip_slot.Get_Slot_Uid(Drop_Slot)); }
        ItemInfo item = UserDataManager.ItemInfos.GetData(Drop_Item_uid);
        item.isRegist = true;
        MonsterInfo monsterinfo = UserDataManager.MonsterInfos.GetData(char_info.Key);
        monsterinfo.Set_Equip(obj[0].ToString());
        // Reset_Data runs before the rebuild, which also returns Drop_Slot and Drop_Item_uid to -1
        // and 0.
        Reset_Data();
        Create_Item_List();
        Set_Character_Info();
        Set_Equip_Info();
    }

    private void Set_Data() {
        Set_Data(char_info.att.Value.ToString(), char_info.hp.Value.ToString(), char_info.speed.Value.ToString(), char_info.luck.Value.ToString(), char_info.def.Value.ToString(), char_info.sp.Value.ToString());
    }

    private void Set_Data(string att, string hp, string spd, string luk, string def, string sp) {
        Character_Status.Set_Value(att, hp, spd, luk, def, sp);
    }

    private void Lock_Click_CallBack(BaseItemFrame lockitem) {
        Lock_Slot = ((Item_Lock)lockitem).GetSlot();
        // Slot 1 only shows the awake_open_slot notice. Other slots offer an unlock at
        // open_slot_price, shown with the locale name of cost type 1.
        if(Lock_Slot == 1) {
            UIManager.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.awake_open_slot));
            return;
        }

        int cost = int.Parse(DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_EQUIP)["open_slot_price"].Value);
        string costname = string.Format("{0}{1}", cost, LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.cost_type_locale, 1));

        UIManager.Instance.OpenYesNoPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.open_itemslot), costname), Lock_Click_CallBack);
    }

    /// <summary>
    /// This overload is the yes/no popup callback; the overload taking the lock item opens the
    /// popup.
    /// </summary>
    private void Lock_Click_CallBack(int popupid, object obj) {
        UIManager.Instance.ClosePopUp(popupid);
        if(!Convert.ToBoolean(obj)) { return; }
        QPacket packet = new QPacket("unlockEquipPage", PACKET_TYPE.POST);
        packet.Params.Add("ball_id", char_info.Ball_Data.ball_id.ToString());
        packet.Params.Add("slot_id", Lock_Slot.ToString());

        TestServer.Instance.Send(packet, UnLock_CallBack, false);
    }

    private void UnLock_CallBack(object[] obj) {
        // Reloads char_info from UserDataManager by key before applying the response, then clears
        // every slot zone and redraws the slots.
        char_info = UserDataManager.MonsterInfos.GetData(char_info.Key);
        char_info.Set_Equip(obj[0].ToString());

        for(int i = 0 ; i < Drop_Equip.Count ; i++) { Drop_Equip[i].Clear(); }

        Set_Equip_Info();
    }
}
