/*
 * Window for raising a monster's active skill level with coins. Open builds the character list
 * through Party_Sort's callback. Choosing a character by click (Click_Character then SetSlot) or
 * by dropping it on the slot (In_Drop) sets Regist_Character, and Refresh_Info then rebuilds the
 * current and next skill items, stat text, price and button state. Btn_Upgrade checks coins and
 * opens a confirmation popup, its callback sends the request, and UpgradeSkill_CallBack stores the
 * new level, shows a result popup and refreshes. All_party_list, keyed by uid, holds the list
 * items whose locked state marks the registered one; Close tears down through Reset_Data.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Upgrade_Skill : BaseUIFrame
{
    [SerializeField]
    private Drag_Module Character_List;
    [SerializeField]
    private DropZone Character_Slot;
    [SerializeField]
    private Text Character_Name;

    [SerializeField]
    private Transform Cur_Skill_Slot;
    [SerializeField]
    private Text Cur_Monpin_Point;
    [SerializeField]
    private Transform Upgrade_Skill_Slot;
    [SerializeField]
    private Text Upgrade_price;
    [SerializeField]
    private Text currentDesc;
    [SerializeField]
    private Text UpgradeSkillName;
    [SerializeField]
    private Text UpgradeSkillText;
    [SerializeField]
    private Text nextDesc;

    [SerializeField]
    private Character_Sort Party_Sort;
    [SerializeField]
    private Text Lb_character_count;

    [SerializeField]
    private Image MonsterPortrait;
    [SerializeField]
    private Text LevelText;
    [SerializeField]
    private Image AttributeIcon;
    [SerializeField]
    private Image RarityIcon;
    [SerializeField]
    private Image OverLimitIcon;

    [SerializeField]
    private Text SkillBefore;
    [SerializeField]
    private Text SkillAfter;
    [SerializeField]
    private Text RequestClick;

    [SerializeField]
    private GameObject UpgradeButton;
    [SerializeField]
    private Text UpgradeButtonText;

    //등록 캐릭터 정보
    private Item_Character Regist_Character = null;
    /// <summary>
    /// Skill items spawned by Refresh_Info into the current and next slots; each refresh destroys
    /// the old one before creating a new one.
    /// </summary>
    private Item_Skill Regist_Cur_Skill = null;
    private Item_Skill Regist_Next_Skill = null;

    /// <summary>
    /// Coin cost of the next level, set in Refresh_Info and used by both the cost check and the
    /// popup in Btn_Upgrade.
    /// </summary>
    private int upgrade_price = 0;

    private static_skill_element_item skillElement;
    /// <summary>
    /// Uid of the list item carrying the click mark; zero is treated as no selection.
    /// </summary>
    private ulong SelectUid;

    /// <summary>
    /// List items by monster uid, replaced on every Create_Character_List; each uid lookup in this
    /// class assumes the item is present.
    /// </summary>
    private Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();

    private string[] element = new string[]{
        "ui_attribute_1", // 정수
		"Gacha_UnCommonIcon", // 화
		"Gacha_RareIcon", // 빙
		"Gacha_SuperRareIcon", // 뇌
		"Gacha_LegendIcon" // 암
	};

    /// <summary>
    /// Filled with elemental_id, e.g. 2 gives ui_attribute_2.
    /// </summary>
    private const string ATTRIBUT_FILE = "ui_attribute_{0}";
    /// <summary>
    /// Index 0 is empty so rarity_id can index directly, e.g. rarity_id 3 gives Gacha_RareIcon.
    /// </summary>
    private readonly string[] RarityIconFiles = { string.Empty, "Gacha_CommonIcon", "Gacha_UnCommonIcon", "Gacha_RareIcon", "Gacha_SuperRareIcon", "Gacha_LegendIcon" };
    private const string LB_DEFAULT_SKILL_NAME = "------------";
    private const string LB_SKILL_LEVEL_MAX = "MAX";
    private const string LB_SKILL_LEVEL_NOT_NEXT = "---";
    private const string LB_POWER = "lb_Power";
    private const string LB_STOCK = "lb_Stock";
    private const string LB_UPGRADE_TEXT = "lb_Skill_Upgrade";

    private const string LOCALE_LABEL_GUIDE_MESSEGE = "lb_Select_the_monster";

    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        // Close is ignored while Start_Upgrade_Effect runs, since it holds Upgrade_Effect true
        // until the effect ends.
        if (false == Upgrade_Effect)
        {
            GameSceneController.Instance.CloseUi(this);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Added on enable and removed on disable, so the back button only closes the window while
        // it is active.
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    public override void Open(object param)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        base.Open(param);
        // The drop callback is attached before the list is built.
        Set_CallBack();
        Cur_Monpin_Point.text = UserDataManager.MonpinPoint.Value.ToString();
        currentDesc.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_POWER);
        // Create_Character_List is handed to Party_Sort as the callback that builds the list.
        Party_Sort.Set_Option(Character_Sort.ListType.Character, Create_Character_List);

        RequestClick.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_GUIDE_MESSEGE);
    }

    public override void Close()
    {
        base.Close();
        // Runs after base.Close and destroys the registered and skill items so the next Open
        // starts empty.
        Reset_Data();
    }

    private void Set_CallBack()
    {
        Character_Slot.In_drop_callback = In_Drop;
    }

    private void Click_Character(BaseItemFrame item)
    {
        // The cast holds for list items, since Create_Character_List attaches this callback to
        // them.
        ulong id = ((Item_Character)item).Get_Uid();

        if (SelectUid > 0)
        {
            All_party_list[SelectUid].Set_ClickMark(false);
        }
        All_party_list[id].Set_ClickMark(true);
        SelectUid = id;
        SetSlot(item);
    }

    /// <summary>
    /// Registers the list item itself, without moving it into Character_Slot.
    /// </summary>
    private void SetSlot(BaseItemFrame iItem)
    {
        RequestClick.enabled = false;

        //기존에 선택된 캐릭터는 원위치로
        if (null != Regist_Character)
        {
            // The previously registered item gets its list state back: locked with the max-level
            // label if its skill is maxed, otherwise enabled.
            ulong id = Regist_Character.Get_Uid();
            if (All_party_list[id].Check_Skill_Max_Level() == true)
            {
                All_party_list[id].Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), true, false);
            }
            else
            {
                All_party_list[id].Enable(string.Empty, false, false);
            }
            Regist_Character = null;
        }

        Regist_Character = (Item_Character)iItem;

        Character_Name.enabled = true;
        MonsterPortrait.enabled = true;
        AttributeIcon.enabled = true;
        RarityIcon.enabled = true;
        LevelText.enabled = true;

        static_ball_item ball_info = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(Regist_Character.Get_ID());
        MonsterInfo character_info = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());

        // The new target is locked in the list with the upgrade-target label.
        All_party_list[Regist_Character.Get_Uid()].Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade), true, false);

        //Monsters thumbnail
        Character_Name.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, ball_info.ball_id);
        MonsterPortrait.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), ball_info.resource_name));
        AttributeIcon.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE, string.Format(ATTRIBUT_FILE, ball_info.elemental_id))));
        RarityIcon.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT, RarityIconFiles[ball_info.rarity_id])));
        LevelText.text = "Lv." + character_info.level.Value;

        // A select_skill_id of 0 means no skill has been selected, so the ball's active skill is
        // named instead.
        UpgradeSkillName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.active_skill_name_locale, (0 == character_info.select_skill_id.Value) ? ball_info.active_skill_id : character_info.select_skill_id.Value);

        Refresh_Info();
    }

    /// <summary>
    /// Unlike SetSlot, the dropped object is moved into Character_Slot, and the previously
    /// registered object is destroyed rather than just released.
    /// </summary>
    private void In_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        if (null != Regist_Character)
        {

            ulong id = Regist_Character.Get_Uid();
            if (All_party_list[id].Check_Skill_Max_Level() == true)
            {
                All_party_list[id].Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), true, false);
            }
            else
            {
                All_party_list[id].Enable(string.Empty, false, true);
            }
            DestroyObject(Regist_Character.gameObject);
            Regist_Character = null;
        }

        // Reparented to the slot and centred at its origin.
        Util.LinkTransform(Character_Slot.transform, dropobject.transform);
        dropobject.transform.localPosition = Vector3.zero;

        Regist_Character = (Item_Character)dropobject;
        All_party_list[Regist_Character.Get_Uid()].Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade), true, false);

        Character_Name.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, Regist_Character.Get_ID());

        Refresh_Info();
    }

    private MonsterInfo charinfo;
    private void Refresh_Info()
    {
        if (null != Regist_Character)
        {
            // charinfo comes from the item's data and cur_info from UserDataManager by uid; the
            // skill items and stat text read cur_info, while the cap check, price and description
            // read charinfo.
            charinfo = (MonsterInfo)(Regist_Character.Get_Data()[0]);
            MonsterInfo cur_info = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());

            if (null != Regist_Cur_Skill)
            {
                DestroyObject(Regist_Cur_Skill.gameObject);
            }

            int id = 0;
            // A zero select_skill_id falls back to the ball's active skill id.
            id = ((0 == charinfo.select_skill_id.Value) ? charinfo.Ball_Data.active_skill_id : charinfo.select_skill_id.Value);

            Regist_Cur_Skill = Item_Skill.Create_Item(id, cur_info.skill_level.Value, Cur_Skill_Slot, Vector3.zero, Vector3.one);

            if (null != Regist_Next_Skill)
            {
                DestroyObject(Regist_Next_Skill.gameObject);
            }

            // The config value is a string; int.Parse throws if it is not an integer.
            int maxSkillLevel = int.Parse((string)Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_BALL)["max_skill_level"]);
            // At or above the cap, the next slot is hidden and the button is disabled and grayed;
            // e.g. with a cap of 10, a level-10 skill shows MAX and ---.
            if (charinfo.skill_level.Value >= maxSkillLevel)
            {
                Regist_Character.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), true, false);
                SkillBefore.text = LB_SKILL_LEVEL_MAX;
                SkillAfter.text = LB_SKILL_LEVEL_NOT_NEXT;
                Upgrade_price.text = string.Empty;
                Upgrade_Skill_Slot.gameObject.SetActive(false);
                UpgradeButton.GetComponent<Button>().enabled = false;
                UpgradeButton.GetComponent<Image>().color = Color.gray;
                UpgradeButtonText.color = Color.gray;
            }
            else
            {
                id = ((0 == charinfo.select_skill_id.Value) ? charinfo.Ball_Data.active_skill_id : charinfo.select_skill_id.Value);

                Regist_Next_Skill = Item_Skill.Create_Item(id, cur_info.skill_level.Value + 1, Upgrade_Skill_Slot, Vector3.zero, Vector3.one);

                // The price row is looked up by the next level, e.g. level 4 reads the row for 5.
                static_synthesis_item price_line_info = Singletone<DataTableManager>.Instance.synthesis_table_DataTable.GetData(3, charinfo.skill_level.Value + 1, 0);
                upgrade_price = price_line_info.coin_price;
                Upgrade_price.text = upgrade_price.ToString();

                //Current & next skill name & skill info
                List<float> skillLevelList = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(id).skill_stat;
                // Levels are 1-based: list[level - 1] is the current stat and list[level] the next
                // one. E.g. with 5 entries, level 2 shows list[1] and list[2], while level 5 fails
                // the check and shows MAX, so list[5] is never read.
                if (cur_info.skill_level.Value < skillLevelList.Count)
                {
                    SkillBefore.text = skillLevelList[cur_info.skill_level.Value - 1].ToString() + "%";
                    SkillAfter.text = skillLevelList[cur_info.skill_level.Value].ToString() + "%";

                    Upgrade_Skill_Slot.gameObject.SetActive(true);
                    UpgradeButton.GetComponent<Button>().enabled = true;
                    UpgradeButton.GetComponent<Image>().color = Color.white;
                    UpgradeButtonText.color = Color.white;
                }
                else
                {
                    SkillBefore.text = LB_SKILL_LEVEL_MAX;
                    SkillAfter.text = LB_SKILL_LEVEL_NOT_NEXT;
                    Upgrade_price.text = string.Empty;
                    Upgrade_Skill_Slot.gameObject.SetActive(false);
                    UpgradeButton.GetComponent<Button>().enabled = false;
                    UpgradeButton.GetComponent<Image>().color = Color.gray;
                    UpgradeButtonText.color = Color.gray;
                }

                //skill 설명
                skillElement = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(id);
                // Without skill data the description text is left as it was.
                if (skillElement == null)
                {
                    return;
                }
                // Stat index for the current level, also 1-based; aft_idx is the next level.
                int idx = charinfo.skill_level.Value - 1;
                int aft_idx = idx + 1;
                // dialog setting
                float curAtk = skillElement.getAttack(charinfo.att.Value, idx);
                float curSub = skillElement.getSubStat(idx);
                float nextAtk = skillElement.getAttack(charinfo.att.Value, aft_idx);
                float nextSub = skillElement.getSubStat(aft_idx);
                // Only the next-level values feed the description text.
                nextDesc.text = skillElement.getUpgradeDesc(nextAtk, nextSub);
            }
        }
        else
        {
            // With nothing registered, the info is hidden and defaults are shown. The Button
            // component is only grayed, not disabled; Btn_Upgrade handles the empty case with a
            // popup.
            Character_Name.enabled = false;
            MonsterPortrait.enabled = false;
            AttributeIcon.enabled = false;
            RarityIcon.enabled = false;
            LevelText.enabled = false;

            Upgrade_price.text = "0";
            nextDesc.text = string.Empty;
            SkillBefore.text = string.Empty;
            SkillAfter.text = string.Empty;
            UpgradeSkillName.text = LB_DEFAULT_SKILL_NAME;

            UpgradeButton.GetComponent<Image>().color = Color.gray;
            UpgradeButtonText.color = Color.gray;
        }
    }

    private void Reset_Data()
    {
        UserDataManager.MonsterInfos.SetNew();
        Character_Name.text = string.Empty;

        // Destroys everything the window spawned or registered; the list view is cleared last.
        if (null != Regist_Character)
        {
            DestroyObject(Regist_Character.gameObject);
        }
        if (null != Regist_Cur_Skill)
        {
            DestroyObject(Regist_Cur_Skill.gameObject);
        }
        if (null != Regist_Next_Skill)
        {
            DestroyObject(Regist_Next_Skill.gameObject);
        }
        RequestClick.enabled = true;
        Character_Name.enabled = false;
        MonsterPortrait.enabled = false;
        AttributeIcon.enabled = false;
        RarityIcon.enabled = false;
        LevelText.enabled = false;
        Character_List.Clear();
    }

    //캐릭터 리스트 만들기.
    private void Create_Character_List()
    {
        // Both the list view and the uid map are emptied before rebuilding, so a re-sort leaves no
        // stale items.
        Character_List.Clear();
        All_party_list.Clear();

        List<MonsterInfo> character = Party_Sort.Get_Character_List();
        // Get_Party_List creates the items under Character_List and returns them keyed by uid.
        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Character_List.transform, character);

        foreach (KeyValuePair<ulong, Item_Character> item in All_party_list)
        {
            // Items with maxed skills are locked with the max-level label; all others are enabled.
            if (item.Value.Check_Skill_Max_Level() == true)
            {
                item.Value.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), true, false);
            }
            else
            {
                item.Value.Enable(string.Empty, false, false);
            }
            

            item.Value.Set_Event_CallBack(Click_Character, null);
            // When the list is rebuilt while a character is registered, that item stays locked as
            // the upgrade target.
            if (null != Regist_Character)
            {
                if (Regist_Character.Get_Uid() == item.Key)
                {
                    All_party_list[item.Key].Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade), true, false);
                }
            }
        }

        // Initialize runs once all items exist, then Refresh_Info updates the panel for the
        // current registration.
        Character_List.Initialize();
        Refresh_Info();
        Lb_character_count.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.get_count), All_party_list.Count);
    }

    public void Btn_Upgrade()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // There are three cases: nothing registered, skill already maxed, or otherwise a coin
        // check followed by the confirmation popup.
        if (null == Regist_Character)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.max_level), Util.Dial_Locale(LOCALE_INDEX.no_regist_char));
        }
        else if (true == Regist_Character.Check_Skill_Max_Level())
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(
                Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 19),
                Util.Dial_Locale(LOCALE_INDEX.char_maxlevel_msg));
        }
        else
        {
            // The popup opens only if Cost_Check passes with the price from the last Refresh_Info.
            if (Util.Cost_Check(COST_TYPE.COIN, upgrade_price))
            {
                MonsterInfo cur_info = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());
                List<float> skillLevelList = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData((0 == charinfo.select_skill_id.Value) ? charinfo.Ball_Data.active_skill_id : charinfo.select_skill_id.Value).skill_stat;
                string loc_msg = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 19);
                string loc_skill_up_msg = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_UPGRADE_TEXT);
                // Popup data is the message, price, skill id, current stat and next stat, using
                // the same 1-based indexing as Refresh_Info.
                SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp(
                     "prefab_ui_dlg_selling",
                     new object[] { loc_skill_up_msg, upgrade_price, (0 == charinfo.select_skill_id.Value) ? charinfo.Ball_Data.active_skill_id : charinfo.select_skill_id.Value, skillLevelList[cur_info.skill_level.Value - 1], skillLevelList[cur_info.skill_level.Value] },
                            UpgradeSkillButton_CallBack);
                Refresh_Info();
            }
        }
    }

    public void UpgradeSkillButton_CallBack(int popupuid, object obj)
    {
        // obj must be a boxed int. The popup is closed first; type 2 then returns without a
        // request, and any other value sends one.
        int btntype = (int)obj;
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupuid);
        if (2 == btntype)
        {
            return;
        }
        else
        {
            QPacket packet = new QPacket("strengtheningSkillsPage", PACKET_TYPE.POST);
            // The request carries only the registered character's ball id.
            packet.Params.Add("ball_id", Regist_Character.Get_ID().ToString()); //binary에서 계산하므로 ball_id를 주는게 맞음.
            SingletoneMonobehaviour<TestServer>.Instance.Send(packet, UpgradeSkill_CallBack, false);

        }
    }

    public void UpgradeSkill_CallBack(object[] obj)
    {
        // Convert.ToInt32 accepts the level as a string or as any numeric type.
        int upgradelevel = Convert.ToInt32(obj[0]);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_growth_active_levelup_01);

        // The level is stored before Refresh_Info, which reads skill_level to rebuild the display.
        UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid()).Set_Skill(upgradelevel);

        // Called before Refresh_Info, so the result popup uses the existing Regist_Cur_Skill image
        // and skillElement before they are rebuilt.
        StartUpgrade(upgradelevel);

        Refresh_Info();
    }

    private void StartUpgrade(int upgradelevel)
    {
        static_ball_item ball_info = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(Regist_Character.Get_ID());
        List<float> skillLevelList = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(ball_info.active_skill_id).skill_stat;
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_skill_upgrade", new object[] {
            Regist_Cur_Skill.Get_Img_Path(),
            skillElement.skill_idx,
            upgradelevel , charinfo, charinfo.att.Value }, null);
        MonsterInfo target = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());
        target.Set_Skill(upgradelevel);
    }

    private bool Upgrade_Effect = false;

    /// <summary>
    /// Gives the same result as StartUpgrade, but only after an effect plays. Upgrade_Effect stays
    /// true until the effect's completion callback, which blocks closing in the meantime; then the
    /// result popup opens and the level is applied.
    /// </summary>
    IEnumerator Start_Upgrade_Effect(int upgradelevel)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_upgrade_skill);
        Upgrade_Effect = true;
        bool effectcheck = false;
        //효과 재생
        //render_Reroad_ball 레이어 수정, 어디에 그리는지 레이어로 구별
        GameObject effect = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_ui_skill_upgrade", 8, Vector3.zero, () => { effectcheck = true; }); 

        effect.transform.Find("monster").GetComponent<SpriteRenderer>().sprite = Util.LoadTextureToSprite(Regist_Cur_Skill.Get_Img_Path());
        // Waits one frame at a time until the effect's callback sets effectcheck.
        while (false == effectcheck)
        {
            yield return new WaitForEndOfFrame();
        }
        effectcheck = false;

        static_ball_item ball_info = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(Regist_Character.Get_ID());
        List<float> skillLevelList = Singletone<DataTableManager>.Instance.skill_element_DataTable.getData(ball_info.active_skill_id).skill_stat;
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_skill_upgrade", new object[] {
            Regist_Cur_Skill.Get_Img_Path(),
            skillElement.skill_idx,
            upgradelevel , charinfo, charinfo.att.Value }, null);
        //기대값 적용하기
        MonsterInfo target = UserDataManager.MonsterInfos.GetData(Regist_Character.Get_Uid());
        target.Set_Skill(upgradelevel);
        Refresh_Info();

        // Cleared last, so closing works again only after the refresh.
        Upgrade_Effect = false;
    }
}
