/*
 * Runs a popup where the player drags one character from a sorted party list into a registration
 * zone, previews its awakened form and, after confirming, requests the awakening from the server
 * and plays an effect. Open wires the drop callback, hands Create_Party_List to the sorter and
 * shows the thumbnails. In_Drop and Set_Thumbnail share Regist_Uid, where 0 means nothing is
 * registered. Btn_Start_Awake may show a warning, then opens the material popup, whose result
 * triggers the server call. The reply starts a coroutine that swaps the stored monster record,
 * waits for the effect and rebuilds the list, while Upgrade_Effect blocks closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Upgrade_Awake : BaseUIFrame
{
    [SerializeField]
    DropZone Regist_Drop;
    [SerializeField]
    Image Img_Regist_character;
    [SerializeField]
    Transform Awake_Slot;
    [SerializeField]
    Image Img_Awake_character;
    [SerializeField]
    Drag_Module Party_Drag;
    [SerializeField]
    Character_Sort Party_Sort;
    [SerializeField]
    Text Lb_character_count;

    /// <summary>
    /// Uid of the registered character; 0 is the "nothing registered" sentinel that In_Drop,
    /// Set_Thumbnail and Btn_Start_Awake test.
    /// </summary>
    ulong Regist_Uid;
    /// <summary>
    /// Set for the whole awakening effect coroutine so OnClickCloseButton cannot close the popup
    /// mid-effect.
    /// </summary>
    bool Upgrade_Effect = false;

    //전체캐릭터.
    Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();
    
    public override void Open(object param)
    {
        base.Open(param);
        Set_CallBack();

        // The sorter gets Create_Party_List as its callback, so the list is built through the
        // sorter rather than directly here.
        Party_Sort.Set_Option(Character_Sort.ListType.Character, Create_Party_List);
        Set_Thumbnail();
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }

    public override void Close()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        base.Close();
        // Clearing after base.Close means a reopened popup starts with no registration and an
        // empty awake slot.
        Reset_Data();
    }

    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        // The close button and the back button both route here; during the effect the cancel sound
        // still plays but the popup stays open.
        if (!Upgrade_Effect)
        {
            GameSceneController.Instance.CloseUi(this);
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribed here and removed in OnDisable, so the back button only reaches an active
        // popup.
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    void In_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        // The dragged object is treated as an Item_Character; a fresh copy is built under the drop
        // zone from its uid, and the dragged original is destroyed below.
        var newUid = ((Item_Character)dropobject).Get_Uid();
        Item_Character.Create_Item(newUid, Regist_Drop.transform, Vector3.zero, Vector3.one);

        //이미 드래그가 되었었다면 이전의 것을 다시 리스트로 복구.
        if(Regist_Uid != 0)
        {
            // Removes the previous awake preview so Set_Thumbnail does not add a second one to the
            // slot.
            if(Awake_Slot.childCount != 0)
            {
                Object.DestroyObject(Awake_Slot.GetChild(0).gameObject);
            }
            // Recomputes the previous character's list state, replacing its "target" label.
            Character_Info(Regist_Uid);
        }

        Regist_Uid = newUid;
        // newUid must be a key of All_party_list, or the indexer throws KeyNotFoundException.
        All_party_list[Regist_Uid].Enable(Util.Dial_Locale(LOCALE_INDEX.target_awake), true, false);
        
        Object.DestroyObject(dropobject.gameObject);

        Set_Thumbnail();
    }

    /// <summary>
    /// Sets a list entry's label and flags in two passes: first in-use or adventure, then
    /// awakeability in order: no upgrade id, level not maxed, limit not maxed. The second pass runs
    /// after the first, so an in-use character with upgrade_id 0 gets the not_awake call last.
    /// </summary>
    void Character_Info(ulong uid)
    {
        if (All_party_list[uid].Check_Use())
        {
            All_party_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.object_using), false, true);
        }
        else if (All_party_list[uid].Check_Adventure())
        {
            All_party_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.adventure), true, false);
        }

        if (((MonsterInfo)All_party_list[uid].Get_Data()[0]).Ball_Data.upgrade_id == 0)
        {
            All_party_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.not_awake), true, false);
        }
        else if (!All_party_list[uid].Check_Max_Level())
        {
            All_party_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.lick_level), true, false);
        }
        else if (!All_party_list[uid].Check_Max_Limit())
        {
            All_party_list[uid].Enable(Util.Dial_Locale(LOCALE_INDEX.lick_limite), true, false);
        }
        else if (!All_party_list[uid].Check_Adventure())
        {
            // Reached only for an awakeable, fully levelled and limited character; it is cleared
            // only when not on adventure, so an adventuring one keeps its adventure label.
            All_party_list[uid].Enable(string.Empty, false, true);
        }
    }

    void Reset_Data()
    {
        //드래그를 초기화 해준다.
        Regist_Drop.Clear();
        Party_Drag.Clear();
        //갖고 있던 것도 초기화 해준다.
        if(Awake_Slot.childCount != 0)
        {
            Object.DestroyObject(Awake_Slot.GetChild(0).gameObject);
        }
        // With the uid back at 0, Set_Thumbnail hides both preview images.
        Regist_Uid = 0;
    }

    /// <summary>
    /// Shows both images only while something is registered. It loads the base sprite by ball_id,
    /// and if upgrade_id is nonzero it builds a preview item in Awake_Slot and loads the upgraded
    /// sprite; otherwise the awake image is hidden.
    /// </summary>
    void Set_Thumbnail()
    {
        Img_Regist_character.gameObject.SetActive((Regist_Uid == 0 ? false : true));
        Img_Awake_character.gameObject.SetActive((Regist_Uid == 0 ? false : true));

        if (Regist_Uid != 0)
        {
            var monsterinfo = UserDataManager.MonsterInfos.GetData(Regist_Uid);
            // For example, ball_id 12 loads "Images/Character/Monster/monster_12.png".
            Img_Regist_character.sprite = Util.LoadTextureToSprite(string.Format("Images/Character/Monster/monster_{0}.png", monsterinfo.Ball_Data.ball_id));
            if (monsterinfo.Ball_Data.upgrade_id != 0)
            {
                Item_Character.Create_Item(monsterinfo.Ball_Data.upgrade_id, Awake_Slot, Vector3.zero, Vector3.one);
                Img_Awake_character.sprite = Util.LoadTextureToSprite(string.Format("Images/Character/Monster/monster_{0}.png", monsterinfo.Ball_Data.upgrade_id));
            }
            else
            {
                Img_Awake_character.gameObject.SetActive(false);
            }
        }
    }

    void Set_CallBack()
    {
        Regist_Drop.In_drop_callback = In_Drop;
    }

    /// <summary>
    /// Clears the drag module, builds items for the sorted MonsterInfo list under Party_Drag,
    /// initializes dragging, then labels each entry through Character_Info and updates the count
    /// text.
    /// </summary>
    void Create_Party_List()
    {
        Party_Drag.Clear();
        All_party_list.Clear();

        //정렬.
        List<MonsterInfo> synthesis = Party_Sort.Get_Character_List();

        // The returned dictionary replaces the field, so the Clear above only emptied the old
        // instance.
        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Party_Drag.transform , synthesis );
        Party_Drag.Initialize();

        foreach (var character in All_party_list)
        {
            Character_Info(character.Key);
        }
        
        // The get_count locale string is used as a format string, with {0} as the entry count.
        Lb_character_count.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.get_count) , All_party_list.Count);
    }

    public void Btn_Start_Awake()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        if (Regist_Uid == 0)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty , Util.Dial_Locale(LOCALE_INDEX.no_regist_char));
            return;
        }

        // A character in use first gets a warning; confirming it leads through
        // Awake_warring_CallBack to the same material popup.
        if (All_party_list[Regist_Uid].Check_Use())
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.awake_warring), Awake_warring_CallBack);
            return;
        }

        Open_Material_Popup();
    }

    void Awake_warring_CallBack(int popupid, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        Open_Material_Popup();
    }

    void Open_Material_Popup()
    {
        var monsterinfo = UserDataManager.MonsterInfos.GetData(Regist_Uid);
        // The synthesis row is looked up with type 2, the same value Close_Popup sends as
        // synthesis_type, plus the registered monster's rarity.
        synthesis_table synthesisInfo = Singletone<DataTableManager>.Instance.synthesis_table_DataTable.GetData(2, monsterinfo.Ball_Data.rarity_id, (int)0);
        int synthesisId = synthesisInfo.synthesis_id;
        // The popup receives the synthesis id and type 2, and its result comes back through
        // Close_Popup.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_popup_Upgrade_ball", 
                                                              new object[] { synthesisId, 2 }, Close_Popup);
    }

    public void Close_Popup(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
        // obj is unboxed as bool; false means the player cancelled and no request is sent.
        if (!(bool)obj) return;
        
        //통신
        var monsterinfo = UserDataManager.MonsterInfos.GetData(Regist_Uid);

        QPacket qp = new QPacket("ballSynthesisPage", PACKET_TYPE.POST);
        qp.Params.Add("ball_id", monsterinfo.Ball_Data.ball_id.ToString());  //기준이 되는 몬스터 ID.
        qp.Params.Add("synthesis_type", "2");                                       //종류, 1:합성, 2:각성.

        // Awake_CallBack receives the server reply as an object array.
        SingletoneMonobehaviour<TestServer>.Instance.Send(qp, Awake_CallBack, false);
    }

    public void Awake_CallBack(object[] obj)
    {
        // Started by name, so obj is passed as the coroutine's single argument.
        StartCoroutine("Start_Awake_Effest" , obj);
    }

    /// <summary>
    /// Plays the awakening effect and sets its sprites from the old ball id. It then replaces the
    /// stored MonsterInfo under the same uid with one built from retBall_id and sets the awakened
    /// sprite. It polls each frame until the effect's completion callback fires, then rebuilds the
    /// popup.
    /// </summary>
    public IEnumerator Start_Awake_Effest(object[] obj)
    {
        ballSynthesisPage recive_data = obj[0] as ballSynthesisPage;

        Upgrade_Effect = true;
        bool effectcheck = false;

        GameObject effect = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByLocalPosition("prefab_eff_ui_upgrade_awake", 8, Vector3.zero, () => { effectcheck = true; });
        string path = "Images/icon/ball/ball_{0}.png";
        
        //재료몬스터.
        var registinfo = UserDataManager.MonsterInfos.GetData(Regist_Uid);
        // The old ball id is read here, before the record is replaced below.
        SpriteRenderer dummy_monster = effect.transform.FindChild("normal_awake_dummy/monster_normal_img").GetComponent<SpriteRenderer>();
        dummy_monster.sprite = Util.LoadTextureToSprite(string.Format(path, registinfo.Ball_Data.ball_id));

        //재료몬스터.
        SpriteRenderer monster = effect.transform.FindChild("monster").GetComponent<SpriteRenderer>();
        monster.sprite = Util.LoadTextureToSprite(string.Format(path, registinfo.Ball_Data.ball_id));

        UserDataManager.MonsterInfos.Remove(Regist_Uid);
        // The uid stays the same, so the character keeps its dictionary key when the list is
        // rebuilt.
        MonsterInfo newball = new MonsterInfo(Regist_Uid, recive_data.retBall_id, 1, true);
        newball.Set_Equip(recive_data.new_equip_list);      //이전 장비 체크.
        UserDataManager.MonsterInfos.Add(newball);

        SpriteRenderer monster_awake = effect.transform.FindChild("monster_awake").GetComponent<SpriteRenderer>();
        monster_awake.sprite = Util.LoadTextureToSprite(string.Format(path, recive_data.retBall_id));

        // effectcheck is set only by the effect's completion callback passed above.
        while (!effectcheck)
        {
            yield return new WaitForEndOfFrame();
        }
        
        // Reset_Data zeroes Regist_Uid first, so the following Set_Thumbnail hides the previews.
        Reset_Data();
        Create_Party_List();
        Set_Thumbnail();
        Upgrade_Effect = false;
    }
}
