/*
 * Shows a detail popup for one owned monster. Open takes a MonsterInfo and a type from its
 * parameters, then fills the portrait, level, rarity, experience bar, element, status panel and
 * type labels. It then builds skill items and equipment slot items under the serialized
 * transforms. Close tears those items down through Reset_Data, so the next Open starts with empty
 * slots. Confirm and the back button both report PopupId to the select callback, clicking a slot
 * item moves the scene to the party equip screen when party main is current, and opening can boot
 * the ball detail tutorial.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Character_PopUp : BaseTextPopUpFrame
{
    /// <summary>
    /// Set by Open from param[0] and replaced by UnLock_CallBack with the entry now held in
    /// UserDataManager.MonsterInfos; the other methods read everything from it.
    /// </summary>
    MonsterInfo Character_Info;

    /// <summary>
    /// One parent per equipment slot, indexed like equip_slot; Set_Equip places at most one item
    /// under each, and Reset_Data removes child 0 of each.
    /// </summary>
    public List<Transform> Trans_Slots;
    public Transform Trans_Slot_BG;

    [SerializeField] private GameObject Obj_ItemSlot;
    [SerializeField] private Text Tex_Level;
    [SerializeField] private Image Img_Rarity;
    [SerializeField] private Image Img_Thumbnail;
    [SerializeField] private Image Img_Elemental;
    [SerializeField] private Text Lb_Type;
    [SerializeField] private Image Lb_Type_Icon;
    [SerializeField] private Text Lb_Trive;
    [SerializeField] private Text Lb_Grow;
    [SerializeField] private Text Lb_Max_Level;
    [SerializeField] private Transform Leader_Skill;
    [SerializeField] private Transform Skill_1;
    [SerializeField] private Transform Skill_2;

    [SerializeField] private Text Lb_Active_Skill;
    [SerializeField] private Text Lb_Active_Skill_msg;
    [SerializeField] private Text Lb_Passive_Skill;
    [SerializeField] private Text Lb_Passive_Skill_msg;
    [SerializeField] private Text Lb_Leader_Skill;
    [SerializeField] private Text Lb_Leader_Skill_msg;

    [SerializeField] private Image Img_Exp_Bar;

    [SerializeField] private Status_UI Character_Status;

    private ITEM_CHARACTER_TYPE character_type;

    /// <summary>
    /// Plays the touch sound and hands PopupId to the select callback given to Open; it does not
    /// close the popup itself, so the caller decides. It is also bound to the back button while the
    /// popup is enabled.
    /// </summary>
    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        Util.Invoke(_onSelectEvent, PopupId);
    }

    /// <summary>
    /// Subscribes only while enabled; OnDisable removes the same handler, so a hidden popup does
    /// not react to the back button.
    /// </summary>
    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Close()
    {
        base.Close();
        // Runs after base.Close so the created slot and skill items are removed before the popup
        // is reused.
        Reset_Data();
    }

    private void Reset_Data()
    {
        for(int i = 0; i < Trans_Slots.Count; i++)
        {
            if (Trans_Slots[i].childCount != 0)
            {
                // DestroyImmediate removes the child at once, so childCount is already zero if the
                // popup opens again in the same frame and Set_Equip adds fresh items.
                DestroyImmediate(Trans_Slots[i].GetChild(0).gameObject);
            }
        }
        Util.RemoveChildren(Skill_1);
        Util.RemoveChildren(Leader_Skill);
        Util.RemoveChildren(Skill_2);
    }


    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        // param must hold a MonsterInfo at index 0 and an ITEM_CHARACTER_TYPE at index 1; any
        // other layout throws on these casts.
        Character_Info = (MonsterInfo)param[0];
        character_type = (ITEM_CHARACTER_TYPE)param[1];

        Img_Thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), Character_Info.Ball_Data.resource_name));

        _titleLabel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, Character_Info.Ball_Data.ball_id);

        Tex_Level.text = Character_Info.level.Value.ToString();
        Img_Rarity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(Character_Info.Ball_Data.rarity_id, 2));
        Img_Rarity.SetNativeSize();
        Img_Exp_Bar.fillAmount = Character_Info.Next_ExpBar_Vale();
        Img_Elemental.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ELEMENTAL), Character_Info.Ball_Data.elemental_id));

        Character_Status.Set_Value(Character_Info);

        Lb_Type.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_spin_locale, Character_Info.Ball_Data.spin_type);
        Lb_Trive.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_tribe_locale, Character_Info.Ball_Data.tribe_type);
        Lb_Grow.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_type_locale, Character_Info.Ball_Data.develop_type);

        Lb_Max_Level.text = Character_Info.Ball_Data.max_level.ToString();

        // spin_type picks the icon name; a value outside 1 to 3 gives an empty name, which is
        // still passed to the path lookup.
        string iconName = GetChargeTypeIconName(Character_Info.Ball_Data.spin_type);
        string resourceName = Util.Get_ImgPath(IMG_PATH_TYPE.BALL_TYPE, iconName);
        Lb_Type_Icon.sprite = Util.LoadTextureToSprite(resourceName);
        

        updateSkill();
        Set_Equip();

        // TUTORIAL CHECK.
        if (!SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.BALL_DETAIL) && 
            !SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            // This runs only when TutorialManager reports BALL_DETAIL as unfinished and no
            // tutorial booted, so reopening the popup while a tutorial is booted does not boot it
            // again.
            SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(14);
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }
    }

    /// <summary>
    /// Maps spin types 1, 2 and 3 to the three ball type icon names; any other value yields
    /// string.Empty.
    /// </summary>
    private string GetChargeTypeIconName(int iType)
    {
        switch (iType)
        {
            case 1: return "IngameUi_BallType_p";
            case 2: return "IngameUi_BallType_b";
            case 3: return "IngameUi_BallType_d";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Builds three skill items and fills their labels. The active skill uses select_skill_id when
    /// it is non-zero and otherwise the ball's active_skill_id, at the monster's skill_level;
    /// passive and leader skills always use level 1. When Util.Get_Skill_Info returns null, the
    /// name shows the empty-skill locale text and the message is blank. For example, a leader id
    /// with no skill info shows the empty-skill name and no description.
    /// </summary>
    private void updateSkill()
    {
        Skill_Info skill_info = null;
        int act = Character_Info.select_skill_id.Value == 0 ? Character_Info.Ball_Data.active_skill_id : Character_Info.select_skill_id.Value;
        int pass = Character_Info.Ball_Data.passive_skill_id;
        int lead = Character_Info.Ball_Data.leader_pass_skill_id;
        int act_lv = Character_Info.skill_level.Value;
        int pass_lv = 1;

        string Empty = Util.Dial_Locale(LOCALE_INDEX.empty_skill);

        Item_Skill.Create_Item(act, act_lv, Skill_1, Vector3.zero, Vector3.one);
        Item_Skill.Create_Item(pass, pass_lv, Skill_2, Vector3.zero, Vector3.one);
        Item_Skill.Create_Item(lead, pass_lv, Leader_Skill, Vector3.zero, Vector3.one);

        skill_info = Util.Get_Skill_Info(act, act_lv);
        Lb_Active_Skill.text = skill_info == null ? Empty : skill_info.Skill_Name;
        Lb_Active_Skill_msg.text = skill_info == null ? string.Empty : skill_info.Skill_Infomation;
        skill_info = Util.Get_Skill_Info(pass, pass_lv);
        Lb_Passive_Skill.text = skill_info == null ? Empty : skill_info.Skill_Name;
        Lb_Passive_Skill_msg.text = skill_info == null ? string.Empty : skill_info.Skill_Infomation;
        skill_info = Util.Get_Skill_Info(lead, pass_lv);
        Lb_Leader_Skill.text = skill_info == null ? Empty : skill_info.Skill_Name;
        Lb_Leader_Skill_msg.text = skill_info == null ? string.Empty : skill_info.Skill_Infomation;
    }

    /// <summary>
    /// Walks slots 0 to Equip_Count - 1, so Trans_Slots needs at least that many entries. Status 0
    /// leaves the slot empty, -1 puts an Item_Lock there, and any other value puts an Item_Equip
    /// built from the slot's item info. Both created kinds route clicks to Item_ClickEvent.
    /// </summary>
    private void Set_Equip()
    {
        for(int i = 0; i < Character_Info.equip_slot.Equip_Count; i++)
        {
            int status = Character_Info.equip_slot.Get_Slot_Status(i);
            if(status == 0)
            {
                continue;
            }

            if (status == -1)
            {
                Item_Lock item = Item_Lock.Create_Item(i, Trans_Slots[i], Vector3.zero, Vector3.one);
                Util.LinkTransform(Trans_Slots[i], item.transform);
                item.Set_Event_CallBack(Item_ClickEvent, null);
            }
            else
            {
                BaseItemFrame item = Item_Equip.Create_Item(Character_Info.equip_slot.Get_ItemInfo(i), Trans_Slots[i], Vector3.zero, Vector3.one);
                item.Set_Event_CallBack(Item_ClickEvent, null);
            }
        }
    }

    public void Item_ClickEvent(BaseItemFrame item_obj)
    {
        Item_Slot_Click();
    }

    /// <summary>
    /// Acts only when GameSceneController exists and its current state is the party main screen;
    /// elsewhere clicks on slot items do nothing. The confirm callback runs before the state change
    /// that opens party equip for this monster.
    /// </summary>
    public void Item_Slot_Click()
    {
        if (GameSceneController.Instance == null)
        {
            return;
        }

        if (GameSceneController.Instance.CurrentState != GAME_UI_STATE.prefab_ui_partymain)
        {
            return;
        }

        OnClickConfirmButton();
        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_item_partyequip, Character_Info);
    }

    /// <summary>
    /// Closes the confirmation popup first, then sends the unlock request only when the result
    /// converts to true.
    /// </summary>
    private void Lock_Click_CallBack(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);

        if (!Convert.ToBoolean(obj))
        {
            return;
        }

        // Posts unlockEquipPage with the monster key as ball_id; UnLock_CallBack handles the
        // reply.
        QPacket Param = new QPacket("unlockEquipPage", PACKET_TYPE.POST);

        Param.Params.Add("ball_id", Character_Info.Key.ToString());

        SingletoneMonobehaviour<TestServer>.Instance.Send(Param, UnLock_CallBack, false);
    }

    /// <summary>
    /// Re-reads the monster from UserDataManager so later reads see current data. It then applies
    /// the equip string in obj[0], clears the slot parents and rebuilds them with Set_Equip.
    /// </summary>
    private void UnLock_CallBack(object[] obj)
    {
        Character_Info = UserDataManager.MonsterInfos.GetData(Character_Info.Key);
        Character_Info.Set_Equip(obj[0].ToString());

        for (int i = 0; i < Trans_Slots.Count; i++)
        {
            if (Trans_Slots[i].childCount != 0)
            {
                DestroyObject(Trans_Slots[i].GetChild(0).gameObject);
            }
        }

        Set_Equip();
    }

    public void Btn_Type()
    {
        // Locale entries are consecutive from charge_type, so spin_type 1 shows charge_type itself
        // and spin_type 3 shows the entry two after it. Btn_Trive and Btn_Grow apply the same
        // offset to their own base entries.
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale((LOCALE_INDEX)(LOCALE_INDEX.charge_type + (Character_Info.Ball_Data.spin_type-1))));
    }

    public void Btn_Trive()
    {
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale((LOCALE_INDEX)(LOCALE_INDEX.tribe_type_1 + (Character_Info.Ball_Data.tribe_type - 1))));
    }

    public void Btn_Grow()
    {
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale((LOCALE_INDEX)(LOCALE_INDEX.develop_type_1 + (Character_Info.Ball_Data.develop_type - 1))));
    }

    public override void UpdateSiblingIndex()
    {
        base.UpdateSiblingIndex();
        // When a tutorial is booted, its view is moved to the last sibling after this popup's
        // reorder, which keeps it drawn above the popup.
        if (SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.InstanceView.updateLastSibling();
        }
    }
}
