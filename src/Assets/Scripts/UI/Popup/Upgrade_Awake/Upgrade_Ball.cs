/*
 * Lets the player drop one ball as the upgrade target and others into material slots, previewing
 * the experience gained, the resulting level and the coin cost. Drops into the target zone and the
 * slots move items between them, including swaps when an already registered item is dropped
 * elsewhere, and every change ends in Update_Info. Regist_Ball, Regist_Material and All_party_list
 * are shared state; Regist_Material is indexed by slot number, which is parsed from the drop
 * zone's name. Btn_Upgrade checks the registration before asking for confirmation, and
 * Upgrade_CallBack rebuilds everything after success.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Upgrade_Ball : BaseUIFrame
{
    public DropZone Upgrade_Drop;
    public List<DropZone> Material_Slot;

    public Drag_Module Ball_Drag;
    public Drag_Module Material_Drag;

    public Text Cur_Level;
    public Text Next_Level;
    public Image Exp_Bar;
    public Text Text_Exp;

    /// <summary>
    /// The item placed in the target zone, or null when none is registered.
    /// </summary>
    Item_Character Regist_Ball;
    /// <summary>
    /// Refilled with ten nulls in Create_Ball_List and indexed by slot number; null marks an empty
    /// slot.
    /// </summary>
    List<Item_Character> Regist_Material = new List<Item_Character>();
    /// <summary>
    /// Both totals are recomputed from scratch on every Update_Info.
    /// </summary>
    int Regist_Add_Exp;
    int Regist_Coin;

    //재료 보유 경험치/필요 코인.
    int[] material_exp = new int[] { 0, 2000, 4000, 6000, 8000, 10000 };
    /// <summary>
    /// Both tables are indexed by rarity_id, e.g. a rarity-3 material adds 6000 exp and 6000 coin;
    /// a rarity outside 0–5 throws IndexOutOfRangeException.
    /// </summary>
    int[] material_coin = new int[] { 0, 2000, 4000, 6000, 8000, 10000 };

    Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();
    
    public override void Open(object param)
    {
        base.Open(param);
        Set_CallBack();

        Create_Ball_List();
        Update_Info();
    }

    public override void Close()
    {
        base.Close();
        Reset_Data();
    }

    public void OnClickCloseButton()
    {
        GameSceneController.Instance.CloseUi(this);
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

    void Set_CallBack()
    {
        Upgrade_Drop.In_drop_callback = Target_In_Drop;
        Upgrade_Drop.Out_drop_callback = Target_Out_Drop;

        for (int i = 0; i < Material_Slot.Count; i++)
        {
            Material_Slot[i].In_drop_callback = Material_In_Drop;
            Material_Slot[i].Out_drop_callback = Material_Out_Drop;
        }
    }

    /// <summary>
    /// The material list must hold its ten entries before any slot index is written, which is why
    /// it is refilled here. The party items are built unsorted under Ball_Drag, then labelled.
    /// </summary>
    void Create_Ball_List()
    {
        Regist_Material.Clear();
        for (int i = 0; i < 10; i++)
        {
            Regist_Material.Add(null);
        }

        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Ball_Drag.transform, null);
        Ball_Drag.Initialize();

        All_Party_List_Refresh();
    }

    void All_Party_List_Refresh()
    {
        foreach(var character in All_party_list)
        {
            Ball_State_Check(character.Value);
        }
    }

    /// <summary>
    /// "In use" takes priority over "max level"; any other ball gets an empty label. It also resets
    /// items that are released from the target zone or a slot before they are destroyed.
    /// </summary>
    public void Ball_State_Check(Item_Character character)
    {
        if (character.Check_Use())
        {
            character.Enable(Util.Dial_Locale(LOCALE_INDEX.using_char), false, true);
        }
        else if (character.Check_Max_Level())
        {
            character.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), false, true);
        }
        else
        {
            character.Enable(string.Empty, false, true);
        }   
    }

    void Reset_Data()
    {
        Reset_Regist();
        Ball_Drag.Clear();
    }

    /// <summary>
    /// Releases and destroys each registered material and the target, leaving null entries but
    /// keeping the list at ten entries.
    /// </summary>
    public void Reset_Regist()
    {
        for (int i = 0; i < Regist_Material.Count; i++)
        {
            if (Regist_Material[i] == null) continue;

            Ball_State_Check(Regist_Material[i]);
            Object.DestroyObject(Regist_Material[i].gameObject);
            Regist_Material[i] = null;
        }

        if (Regist_Ball != null)
        {
            Ball_State_Check(Regist_Ball);
            Object.DestroyObject(Regist_Ball.gameObject);
            Regist_Ball = null;
        }
    }

    public void Btn_Reset()
    {
        Reset_Regist();
        Update_Info();
    }

    /// <summary>
    /// A max-level ball is rejected outright: the dropped object is destroyed and a message is
    /// shown. A ball that is already a material has its entry cleared and is passed to
    /// Material_In_Drop with its own slot, so it returns to that slot instead of becoming the
    /// target.
    /// </summary>
    void Target_In_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        if (((Item_Character)dropobject).Check_Max_Level())
        {
            Object.DestroyObject(dropobject.gameObject);
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.char_maxlevel_msg), OnClickConfirm);
            return;
        }

        if (Regist_Material.Contains((Item_Character)dropobject))
        {
            var index = Regist_Material.IndexOf((Item_Character)dropobject);
            Regist_Material[index] = null;
            Material_In_Drop(Material_Slot[index], dropobject);
        }
        else
        {
            // A different current target is released and destroyed first; dropping the same target
            // again skips this step and just re-parents it.
            if(Regist_Ball != null && Regist_Ball != (Item_Character)dropobject)
            {
                Ball_State_Check(Regist_Ball);
                Object.DestroyObject(Regist_Ball.gameObject);
                Regist_Ball = null;
            }
                
            Util.LinkTransform(Upgrade_Drop.transform, dropobject.transform);
            dropobject.transform.localPosition = Vector3.zero;
            
            Regist_Ball = (Item_Character)dropobject;
            Regist_Ball.Enable(Util.Dial_Locale(LOCALE_INDEX.target_upgrade), true, false);
            Update_Info();
        }
    }

    /// <summary>
    /// Releases whatever Regist_Ball holds, regardless of the object passed in.
    /// </summary>
    void Target_Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        Ball_State_Check(Regist_Ball);
        Object.DestroyObject(Regist_Ball.gameObject);
        Regist_Ball = null;
        Update_Info();
    }

    /// <summary>
    /// Dropping the current target onto a slot clears Regist_Ball and sends it back through
    /// Target_In_Drop, so it lands in the target zone again rather than becoming a material. Locked
    /// and in-use balls are rejected with a message.
    /// </summary>
    void Material_In_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        if (Regist_Ball == (Item_Character)dropobject)
        {
            Regist_Ball = null;
            Target_In_Drop(Upgrade_Drop, dropobject);
            return;
        }

        if (((Item_Character)dropobject).Check_Lock())
        {
            Object.DestroyObject(dropobject.gameObject);
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.lock_char_msg), OnClickConfirm);
            return;
        }

        if (((Item_Character)dropobject).Check_Use())
        {
            Object.DestroyObject(dropobject.gameObject);
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.using_char), OnClickConfirm);
            return;
        }

        // The slot number is the third '_'-separated part of the zone name; for example, "A_B_3"
        // gives 3. A name with fewer parts or a non-numeric third part throws.
        int index = System.Convert.ToInt32(dropzone.name.Split('_')[2]);

        //드래그 아이템이 리스트에 있었다면.
        if (Regist_Material.Contains((Item_Character)dropobject))
        {
            // Moving between slots: if the destination holds an item, it swaps into the source
            // slot. For example, dragging slot 1's item onto slot 4 holding X puts X in slot 1 and
            // the dragged item in slot 4; otherwise the source slot is simply emptied.
            var synbase = Regist_Material.IndexOf((Item_Character)dropobject);

            if (Regist_Material[index] != null)
            {
                Regist_Material[synbase] = Regist_Material[index];
                Util.LinkTransform(Material_Slot[synbase].transform, Regist_Material[synbase].transform);
                Regist_Material[synbase].transform.localPosition = Vector3.zero;
                Regist_Material[synbase].transform.localScale = Vector3.one;
                Regist_Material[index] = null;
            }
            else
            {
                Regist_Material[synbase] = null;
            }
        }
        else if (Regist_Material[index] != null)//기존 아이템이 남아 있다면 제거.
        {
            Ball_State_Check(Regist_Material[index]);
            Object.DestroyObject(Regist_Material[index].gameObject);
            Regist_Material[index] = null;
        }

        Util.LinkTransform(Material_Slot[index].transform, dropobject.transform);
        dropobject.transform.localPosition = Vector3.zero;
        dropobject.transform.localScale = Vector3.one;
        
        Regist_Material[index] = (Item_Character)dropobject;
        Regist_Material[index].Enable(Util.Dial_Locale(LOCALE_INDEX.upgrade_material), true, false);
        Update_Info();
    }

    void Material_Out_Drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        // Uses the same name parsing as Material_In_Drop, then releases and destroys that slot's
        // item.
        int index = System.Convert.ToInt32(dropzone.name.Split('_')[2]);

        Ball_State_Check(Regist_Material[index]);
        Object.DestroyObject(Regist_Material[index].gameObject);
        Regist_Material[index] = null;
        Update_Info();
    }

    void OnClickConfirm(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

    /// <summary>
    /// Sums experience and coin over all non-null materials by rarity. With a target, the total is
    /// the added plus the current experience; the level comes from the exp table and is capped at
    /// max_level, and the bar shows the total divided by Next_Exp, clamped to 1. For example, 1000
    /// current exp plus two rarity-2 materials (8000) with Next_Exp 5000 shows "9000 / 5000" and a
    /// full bar.
    /// </summary>
    void Update_Info()
    {
        Regist_Add_Exp = 0;
        Regist_Coin = 0;

        for(int i = 0; i < Regist_Material.Count; i++)
        {
            if(Regist_Material[i] == null)
            {
                continue;
            }

            int rarity = ((MonsterInfo)Regist_Material[i].Get_Data()[0]).Ball_Data.rarity_id;
            Regist_Add_Exp += material_exp[rarity];
            Regist_Coin += material_coin[rarity];
        }

        if (Regist_Ball != null)
        {
            MonsterInfo ballinfo = ((MonsterInfo)Regist_Ball.Get_Data()[0]);
            int current_exp = ballinfo.exp.Value;
            int nextexp = ballinfo.Next_Exp;
            int updatelevel = Singletone<DataTableManager>.Instance.ball_exp_table_DataTable.Get_Level(ballinfo.Ball_Data.rarity_id, (Regist_Add_Exp + current_exp));
            updatelevel = updatelevel > ballinfo.Ball_Data.max_level ? ballinfo.Ball_Data.max_level : updatelevel;

            float sum_exp = Regist_Add_Exp + current_exp;
            float ratio = 0;
            // A zero total skips the division; a nonzero total over a Next_Exp of 0 gives float
            // infinity, which the clamp below turns into 1.
            if (sum_exp != 0)
            {
                ratio = sum_exp / (float)nextexp;
            }
            ratio = ratio > 1 ? 1 : ratio;
            //현재 경험치 노말라이즈.
            Exp_Bar.fillAmount = ratio;

            Text_Exp.text = string.Format("{0} / {1}", (Regist_Add_Exp + current_exp), nextexp);
            Cur_Level.text = ballinfo.level.ToString();
            Next_Level.text = updatelevel.ToString();
        }
        else
        {
            Exp_Bar.fillAmount = 0;
            Text_Exp.text = "0 / 0";
            Cur_Level.text = "0";
            Next_Level.text = "0";
        }
    }

    /// <summary>
    /// Requires a target and at least one non-null material, then shows a yes/no popup whose
    /// message is formatted with the total coin cost.
    /// </summary>
    public void Btn_Upgrade()
    {
        if(Regist_Ball == null)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.no_regist_char));
            return;
        }

        bool materialcheck = false;
        foreach(var material in Regist_Material)
        {
            if (material != null)
            {
                materialcheck = true;
                break;
            }
        }

        if (!materialcheck)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.no_regist_material));
            return;
        }
        
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade),
                                                                                    string.Format(Util.Dial_Locale(LOCALE_INDEX.start_upgrade) , Regist_Coin) , 
                                                                                    Popup_CallBack);
    }

    public void Popup_CallBack(int popupid, object obj)
    {
    }

    /// <summary>
    /// Shows the success message, then destroys the registered items, rebuilds the ball list and
    /// refreshes the preview, which reads zero now that Regist_Ball is null.
    /// </summary>
    public void Upgrade_CallBack(object[] obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(Util.Dial_Locale(LOCALE_INDEX.ball_upgrade), Util.Dial_Locale(LOCALE_INDEX.success_upgrade));

        Reset_Data();
        Create_Ball_List();
        Update_Info();
    }
}
